/*
 * Drives combat through typed commands on environment 0, mode 0, level 1: gun particle hits on a
 * traffic car and on the player, missiles striking the helicopter, and the homing missile's
 * flight. Objects are fetched by name after each step, and counters kept in static fields are read
 * directly, which works because Game.Start restores those statics for every test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
    static void MovePlayer(float z)
    {
        Game.Named("Player").transform.position = new Vector3(0, 0, z);
    }

    [Fact]
    public void GunHitsSetATrafficCarOnFireThenWreckAndRemoveIt()
    {
        Game.Level(0, 0, 1);
        Game.Do("Scripts resumeGame", "Gun OnParticleCollision Car");
        trafficCar car = Game.Get<trafficCar>("Car");
        // One hit leaves the car at 80 health with a playing fire effect as its child 0.
        Assert.Equal(80, car.Health);
        Transform fire = car.transform.GetChild(0);
        Assert.Equal("Explosions_Fire_And_Smoke0(Clone)", fire.name);
        Assert.True(fire.GetComponent<ParticleSystem>().isPlaying);
        Game.Do("Gun OnParticleCollision Car", "Gun OnParticleCollision Car");
        // After three hits the car has three children; the fourth stops it, disables its collider
        // and counts one destroyed car.
        Assert.Equal(3, car.transform.childCount);
        Game.Do("Gun OnParticleCollision Car");
        Assert.Equal(0, car.speed);
        Assert.False(Game.Get<BoxCollider>("Car").enabled);
        Assert.Equal(1, playerBIKEControl.TotalDestryedcars);
        Assert.True(Game.Named("Explosions_Fire_And_Smoke2(Clone)").GetComponent<ParticleSystem>().isPlaying);
        Game.Wait(0.3f);
        Assert.Null(Game.Named("Car"));
        // This uses the implicit bool conversion, which is false once the car's object is gone
        // although the reference is still held.
        Assert.False(car);
        Assert.Equal(1, Player.TotalVehicleDestroyed);

        Game.Do("Gun OnParticleCollision Player");
        Assert.Equal(-1, Game.Get<playerBIKEControl>("Player").PlayerHealth);
    }

    [Fact]
    public void HelicopterShowsTheMissileButtonFallsToAMissileOnceAndHides()
    {
        var output = Game.Level(0, 0, 1);
        Game.Do("Scripts resumeGame", "Scripts brakePress");
        MovePlayer(300);
        Game.Wait(0.05f);
        // At z 300 the missile button is still hidden and at z 450 it shows, so the helicopter
        // appears between those distances.
        Assert.False(Game.Shown("MissileButton"));
        MovePlayer(450);
        Game.Wait(0.05f);
        Assert.True(Game.Shown("MissileButton"));
        Game.Do("Heli OnCollisionEnter Missile");
        Assert.Contains("vibrate", output.ToString());
        Assert.False(Game.Shown("MissileButton"));
        Assert.True(Game.Get<Rigidbody>("Heli").useGravity);
        GameObject second = new GameObject("Missile2");
        second.tag = "missile";
        Game.Do("Heli OnCollisionEnter Missile2");
        Assert.Equal(1, playerBIKEControl.TotalDestryedhelies);
        Game.Wait(1.3f);
        Assert.False(Game.Shown("Heli"));
        Assert.Null(Game.Named("Missile"));

        // After a retry the counter is back to 0, and the helicopter stays hidden with the player
        // at z 1003.
        Game.Do("Scripts Buttons retry");
        Game.Wait(0.05f);
        Game.Do("Scripts resumeGame", "Scripts brakePress");
        MovePlayer(1003);
        Game.Wait(1.3f);
        Assert.False(Game.Shown("Heli"));
        Assert.Equal(0, playerBIKEControl.TotalDestryedhelies);
    }

    [Fact]
    public void MissileHomesOnItsTargetAndRemovesItselfWhenLevelOrWithoutOne()
    {
        Game.Level(0, 0, 1);
        Game.Do("Scripts resumeGame", "Scripts brakePress", "Missile SetActive true");
        Transform missile = Game.Named("Missile").transform;
        missile.position = new Vector3(50, 0, 0);
        Game.Wait(0.4f);
        // After 0.4 s the missile is 100 to 130 units along z with yaw 0; 0.3 s later its yaw lies
        // between 181 and 359, so it has turned back.
        Assert.Equal(0, missile.eulerAngles.y);
        Assert.InRange(missile.position.z, 100, 130);
        Game.Wait(0.3f);
        Assert.InRange(missile.eulerAngles.y, 181, 359);
        MovePlayer(996);
        Game.Wait(0.02f);
        Assert.Null(Game.Named("Missile"));

        Game.Level(0, 0, 1);
        Game.Do("Scripts resumeGame", "Scripts brakePress", "Missile SetActive true");
        // Without a target the missile is still there after 0.45 s and gone by 0.55 s.
        Game.Get<Missile>("Missile").Target = null;
        Game.Wait(0.45f);
        Assert.NotNull(Game.Named("Missile"));
        Game.Wait(0.1f);
        Assert.Null(Game.Named("Missile"));
    }
}
