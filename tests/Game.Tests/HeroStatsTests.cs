using System.Linq;
using UnityEngine;
using Xunit;

public class HeroStatsTests
{
    [Fact]
    public void ExpPastMaxLevelsUpWithPointsStatsAndTexts()
    {
        Scene s = TestScene.Start();
        s.HS.giveExp(130);

        Assert.Equal(2, s.HS.level);
        Assert.Equal(30, s.HS.exp);
        Assert.Equal(224, s.HS.maxExp);
        Assert.Equal(2, s.HS.expPoint);
        Assert.Equal(103, s.HS.maxHealth);
        Assert.Equal("2", s.HS.levelCounterInGame.text);
        Assert.Equal("30/224", s.HS.ExpCounterInMenu.text);
        Assert.True(s.HS.upButtons.All(b => b.interactable));
        Assert.NotNull(GameObject.Find("LevelUpText(Clone)"));
        Assert.Single(s.canvas.GetComponent<AudioSource>().played, c => c == s.HC.levelUp);

        s.HS.Increase(3);
        s.HS.Increase(1);
        Assert.Equal(23.5f, s.HS.damage);
        Assert.Equal(111, s.HS.maxHealth);
        Assert.Equal(0, s.HS.expPoint);
        Assert.True(s.HS.upButtons.All(b => !b.interactable));
    }
}
