using UnityEngine;

/// <summary>
/// The enemies whose behaviour is kept elsewhere and that only EnemyStats reaches (its ice slow,
/// stagger and aggro calls): one of each kind, standing to the right of the others.
/// </summary>
public partial class Scene
{
    public GameObject[] elsewhere;

    void BuildEnemiesElsewhere()
    {
        elsewhere = new[] {
            Enemy<ArachnidCont>("Arachnid", "Арахнид", 300), Enemy<ArtugisCont>("Artugis", "Артугис", 310),
            Enemy<ChampCont>("Champ", "Чемпион", 320), Enemy<CrazyCont>("Crazy", "Безумец", 330),
            Enemy<ExperCont>("Exper", "Эксперимент", 340), Enemy<GeldarCont>("Geldar", "Гелдар", 350),
            Enemy<GhoulCont>("Ghoul", "Гуль", 360), Enemy<HornetCon>("Hornet", "Шершень", 370),
            Enemy<IceCreatureCont>("IceCreature", "Ледяное существо", 380), Enemy<iceDogCont>("IceDog", "Ледяной пёс", 390),
            Enemy<iceFearCont>("IceFear", "Ледяной страх", 400), Enemy<IceSpiritCont>("IceSpirit", "Ледяной дух", 410),
            Enemy<lghSpiritCont>("LightningSpirit", "Дух молнии", 420), Enemy<ManeaterCont>("Maneater", "Людоед", 430),
            Enemy<MoriatCont>("Moriat", "Мориат", 440), Enemy<MoriatRuneCont>("MoriatRune", "Руна Мориата", 450),
            Enemy<ReaperCont>("Reaper", "Жнец", 460), Enemy<SlugCont>("Slug", "Слизень", 470),
            Enemy<SmasherCont>("Smasher", "Громила", 480), Enemy<StoneGuardsCont>("StoneGuards", "Каменные стражи", 490),
            Enemy<SwampMonCont>("SwampMonster", "Болотный монстр", 500), Enemy<WildHungerCont>("WildHunger", "Дикий голод", 510) };
    }
}
