using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SoldierTests
{
    [Fact]
    public void Soldier_runs_in_the_loop()
    {
        Engine.Reset();
        var ground = new GameObject("Ground") { tag = "Grounded" };
        ground.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
        var obj = new GameObject("Soldier_Player");
        obj.transform.position = new Vector3(0, 1, 0);
        obj.AddComponent<Rigidbody2D>();
        obj.AddComponent<BoxCollider2D>();
        obj.AddComponent<Animator>();
        Soldier soldier = obj.AddComponent<Soldier>();
        soldier.Speed = 0.05f;
        Engine.Step(5);
        soldier.Right();
        Engine.Step(10);
        Assert.Equal(0.5f, obj.transform.position.x, 3);
        Assert.Equal(1f, obj.transform.position.y, 3);
        Assert.True(soldier.On_Ground);
        Assert.Equal(98.5f, soldier.Stamina, 3);
    }
}
