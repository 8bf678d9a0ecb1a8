/*
 * Tests of scenery, enemies, rewards and the attack, defence and sprint skills. Each test starts
 * from a seeded run. It removes with LeaveOut the managers whose objects would get in the way,
 * then steers the player with Aim and uses a skill with d, f or g. The RewardManager instance
 * reports which skills are held.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scenery, enemies, rewards and the three skills.</summary>
public class SkillTests : Play
{
    /// <summary>
    /// The instance is fetched again on each read, so every test sees the manager of its own run.
    /// </summary>
    static RewardManager Rewards => RewardManager.GetInstance();

    /// <summary>
    /// GetComponentsInChildren skips inactive objects, so this holds only the bullets that are
    /// active right now.
    /// </summary>
    static Bullet[] Bullets => Find("BulletManager").GetComponentsInChildren<Bullet>();

    [Fact]
    public void SceneryComesAtXThreeDriftsLeftAndGoesAfterTwelveSeconds()
    {
        Do("space");
        // Without ObstacleManager no wells come, so scenery and enemies can be watched without the
        // player dying at a well.
        LeaveOut("ObstacleManager");
        Transform first = Find("Cround1(Clone)").transform;
        float born = Time.time;
        Assert.Same(Find("CroundManager").transform, first.parent);
        Assert.InRange(first.position.x, 2.99f, 3f);

        // The next piece comes 2 s later, when the first is at 2. That is 0.5 units a second, so
        // after 12 s the first piece has moved about 6 units before it goes.
        Steer(Aim, until: () => Find("Cround2(Clone)") != null);
        Assert.InRange(Time.time - born, 2, 2.05f);
        Assert.InRange(first.position.x, 1.99f, 2.01f);

        Steer(Aim, until: () => first == null);
        Assert.InRange(Time.time - born, 11.99f, 12.04f);
    }

    [Fact]
    public void EnemiesComeFromFifteenSecondsMoveLeftAndKill()
    {
        Do("space");
        LeaveOut("ObstacleManager");
        // Holding at 0.6 keeps the player alive until the first enemy appears at 15 s.
        Steer(() => .6f, until: () => Find("Enemy(Clone)") != null);
        Assert.InRange(Time.time, 15, 15.05f);
        Transform enemy = Find("Enemy(Clone)").transform;
        Assert.InRange(enemy.position.x, 2.99f, 3f);

        // Thirty frames take the enemy from 3 to 2, which is 2 units a second.
        Steer(() => .6f, 30);
        Assert.InRange(enemy.position.x, 1.99f, 2.01f);
        Assert.NotEqual(0, Find("EnemyImage").transform.rotation.z);
        // Steering to the enemy's height makes them collide. The enemy is then inactive, before it
        // reaches x -1.5.
        Steer(() => enemy.position.y, until: () => Player.IsDeath);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.True(enemy.position.x > -1.5f);
    }

    [Fact]
    public void RewardsComeInOrderAndGrantTheirSkillUntilDeath()
    {
        Do("space");
        LeaveOut("ObstacleManager", "EnemyManager");
        // Pressing d before the attack skill is held fires nothing.
        Do("d", "wait 1");
        Assert.Empty(Bullets);

        Steer(Aim, until: () => Find("ATReward") != null);
        GameObject reward = Find("ATReward");
        float born = Time.time;
        Assert.InRange(born, 5, 5.05f);
        Assert.InRange(reward.transform.position.x, 2.99f, 3f);

        // Collecting the reward grants the attack skill. One frame later its sound plays and its
        // sprite is hidden.
        Steer(Aim, until: () => Rewards.CanAttack);
        Do("wait 1");
        Assert.True(reward.GetComponent<AudioSource>().isPlaying);
        Assert.False(reward.GetComponent<SpriteRenderer>().enabled);
        Assert.NotNull(Find("AttackText"));
        Assert.True(Shown("AttackIcon"));
        // The attack text is gone within 100 frames.
        Steer(Aim, 100);
        Assert.Null(Find("AttackText"));

        Steer(Aim, until: () => All<Reward>().Any(r => r.name != "ATReward"));
        // ATReward is already gone when DFReward arrives 10 to 14 s later.
        Assert.Equal("DFReward", Assert.Single(All<Reward>()).name);
        Assert.InRange(Time.time - born, 10, 14.05f);

        Steer(() => 2, until: () => Player.IsDeath);
        Do("wait 1");
        // Death takes the skill away.
        Assert.False(Rewards.CanAttack);
    }

    [Fact]
    public void DFiresABulletThatDestroysTheWellItHitsThenWaitsForTheCooldown()
    {
        Do("space");
        LeaveOut("EnemyManager");
        Steer(Aim, until: () => Rewards.CanAttack);
        Do("wait 1", "d");
        float fired = Time.time;
        Bullet bullet = Assert.Single(Bullets);
        float x = bullet.transform.position.x;
        // A second d while the bullet is flying adds none and leaves the icon hidden. The expected
        // travel reads as two frames at 4 units a second, 2 × 4/60 ≈ 0.133.
        Do("d", "wait 1");
        Assert.Single(Bullets);
        Assert.False(Shown("AttackIcon"));
        Assert.InRange(bullet.transform.position.x - x, 2 * 4 / 60f - .001f, 2 * 4 / 60f + .001f);

        // The bullet stops firing once it hits a well. The hit well is the one whose layer turned
        // 0.
        Steer(Aim, 120, () => !bullet.isFire);
        WellController hit = All<WellController>().Single(w => w.gameObject.layer == 0);
        Assert.NotNull(Find("Boom(Clone)"));
        // Within 31 frames the hit well and its explosion are gone.
        Steer(Aim, 31);
        Assert.True(hit == null);

        Steer(Aim, 600, () => Shown("AttackIcon"));
        // The icon returns about 500 frames, roughly 8.3 s, after the shot. Only then does d fire
        // again, and it fires a new bullet.
        Assert.InRange((Time.time - fired) * 60, 495, 505);
        Do("d");
        Assert.NotSame(bullet, Assert.Single(Bullets));
    }

    [Fact]
    public void ABulletDestroysTheEnemyItHits()
    {
        Do("space");
        LeaveOut("ObstacleManager");
        Steer(Aim, until: () => Find("Enemy(Clone)") != null);
        // By the time the enemy comes, the attack reward has already been collected.
        Assert.True(Rewards.CanAttack);
        Transform enemy = Find("Enemy(Clone)").transform;
        // The player is brought to within 0.1 of the enemy's height, aiming slightly below it,
        // before firing.
        Steer(() => enemy.position.y - .05f, until: () => Mathf.Abs(Y - enemy.position.y) < .1f);
        Do("d");
        Steer(() => enemy.position.y - .05f, 60, () => enemy == null);
        Assert.True(enemy == null);
        Assert.False(Player.IsDeath);
    }

    [Fact]
    public void FShowsTheCoverThatDestroysTheWellsItTouches()
    {
        Do("space");
        LeaveOut("EnemyManager");
        Steer(Aim, until: () => Rewards.CanDefense);
        Steer(Aim, until: () => All<WellController>().Any(w => w.transform.position.x < .2f && w.transform.position.x > 0));
        // Pressing f once a well lies between x 0 and 0.2 shows the cover.
        Do("f");
        Assert.NotNull(Find("ProtectiveCover"));

        WellController[] wells = All<WellController>();
        Steer(Aim, 60, () => wells.Any(w => !w.GetComponent<Collider2D>().enabled));
        // A touched well loses its collider and its layer turns 0. It is gone within 31 frames.
        WellController touched = wells.Single(w => !w.GetComponent<Collider2D>().enabled);
        Assert.Equal(0, touched.gameObject.layer);
        Steer(Aim, 31);
        Assert.True(touched == null);

        // The cover ends by itself, and the player survives.
        Steer(Aim, until: () => Find("ProtectiveCover") == null);
        Assert.False(Player.IsDeath);
    }

    [Fact]
    public void GSpeedsTheWellsUpForAboutTenFrames()
    {
        // This test uses seed 1 instead of seed 3.
        NewRun(1);
        Do("space");
        LeaveOut("EnemyManager");
        Steer(Aim, until: () => Rewards.CanSprint);
        Assert.Single(All<Reward>(), r => r.name == "SPReward");
        Do("wait 1", "g");
        WellController[] wells = All<WellController>();
        // Right after g the wells move at 2.5. This lasts at least nine more frames, and by twelve
        // they are back at 0.7.
        Assert.All(wells, w => Assert.Equal(2.5f, w.Speed));
        Steer(Aim, 9);
        Assert.All(wells, w => Assert.Equal(2.5f, w.Speed));
        Steer(Aim, 3);
        Assert.All(wells, w => Assert.Equal(.7f, w.Speed));
        Assert.False(Player.IsDeath);
    }
}
