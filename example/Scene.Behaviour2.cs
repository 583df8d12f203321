using UnityEngine;

/// <summary>The swamp water the swamp guard wades in: Obj_1 is its splash, Obj_2 its water line.</summary>
public partial class Scene
{
    public GameObject swampWater;

    static GameObject SwampWater(float x)
    {
        GameObject water = Trigger("Swamp", "Swamp", null, x, -1);
        LinkToObjects link = water.AddComponent<LinkToObjects>();
        link.Obj_1 = Prefab("WaterSplash");
        link.Obj_2 = Obj("WaterLine", water, x, 1);
        return water;
    }
}
