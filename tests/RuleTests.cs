/*
 * Each test starts a real match with no pads, lets two frames pass, and then calls GameplayScreen
 * and Player update methods directly with hand-made frame times. Shots, pickups and players are
 * placed by setting their fields. InMatch wraps that setup, Frame builds a GameTime of 1/60 s by
 * default, and Aim turns a pooled projectile into a still shot at a point, owned by a given
 * player. The checks cover damage, respawn, pickups and where they enter, the Numbers operators,
 * particles, drift and the bomb.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;
using Mode = Orbital_Arena.GameplayScreen.GameType;

namespace Orbital_Arena.Tests
{
    /// <summary>
    /// The rules a match rests on, through the running match's own update methods. The game
    /// waits while a script runs, so nothing else moves between the calls.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// The rules run on the script thread after StartMatch and two more frames, with the first
        /// two players of PlayerList passed in.
        /// </summary>
        static void InMatch(Mode mode, Action<GameplayScreen, Player, Player> rules)
        {
            GameDriver.Run(d =>
            {
                GameplayScreen match = d.StartMatch(mode);
                d.Wait(2);
                rules(match, GameplayScreen.PlayerList[0], GameplayScreen.PlayerList[1]);
            }, pads: 0, trial: false);
        }

        /// <summary>
        /// A local shorthand so that the rule tests read as Frame() calls.
        /// </summary>
        static GameTime Frame(double seconds = 1 / 60.0)
        {
            return GameDriver.Frame(seconds);
        }

        /// <summary>
        /// Reuses a projectile from the owner's pool: it is marked live, placed on the target and
        /// stopped, and its ProjectileID is set to the owner's PlayerID, so a hit is credited to
        /// the owner's ShotsHit.
        /// </summary>
        static Projectile Aim(Projectile shot, Player owner, Vector2 at)
        {
            shot.Alive = true;
            shot.Position = at;
            shot.Velocity = Vector2.Zero;
            shot.ProjectileID = owner.PlayerID;
            return shot;
        }

        [Fact]
        public void ShotsCostShieldsKillOnlyWhenNoneAreLeftAndMissTheInvincible()
        {
            InMatch(Mode.DeathMatch, (match, p1, p2) =>
            {
                // Invincibility with 10 on the timer is applied by one UpdatePlayers before the
                // bullet is placed; the bullet then stays alive on p2 and no hit is counted.
                p2.CurrentPowerUp = Player.PowerUp.Invincibility;
                p2.PowerUpTimer = 10;
                match.UpdatePlayers(Frame());
                Projectile bullet = Aim(p1.Bullets[0], p1, p2.Position);
                match.UpdatePlayers(Frame());
                Assert.True(bullet.Alive);
                Assert.Equal(0, p1.ShotsHit);

                // Without the power-up, a full shield absorbs the bullet: the bullet dies, p2
                // lives, and shields fall from 1 to about 0.65, a cost of roughly 0.35 per bullet.
                p2.CurrentPowerUp = Player.PowerUp.None;
                match.UpdatePlayers(Frame());
                p2.Shields = 1;
                Aim(bullet, p1, p2.Position);
                match.UpdatePlayers(Frame());
                Assert.False(bullet.Alive);
                Assert.True(p2.Alive);
                Assert.InRange(p2.Shields, 0.64f, 0.66f);
                Assert.Equal(1, p1.ShotsHit);

                // With no shields left a laser kills: p2 dies and waits to spawn, and p1 scores 1.
                p2.Shields = 0;
                Aim(p1.Lasers[0], p1, p2.Position);
                match.UpdatePlayers(Frame());
                Assert.False(p2.Alive);
                Assert.True(p2.NeedsSpawn);
                Assert.Equal(1, p1.Score);
            });
        }

        [Fact]
        public void ThePlayerRespawnsAfter240UpdatesWhileLivesLast()
        {
            InMatch(Mode.DeathMatch, (match, p1, p2) =>
            {
                // PlayerDeath starts the respawn count; 239 Updates are not enough, and the 240th
                // brings p2 back with full shields and 14 lives.
                match.PlayerDeath(p2, p1);
                for (int i = 0; i < 239; i++)
                    p2.Update(Frame());
                Assert.False(p2.Alive);
                p2.Update(Frame());
                Assert.True(p2.Alive);
                Assert.Equal(14, p2.Lives);
                Assert.Equal(1f, p2.Shields);

                // With Lives at 0 the same death keeps p2 dead through 300 updates, past the 240
                // that a respawn takes.
                p2.Lives = 0;
                match.PlayerDeath(p2, p1);
                for (int i = 0; i < 300; i++)
                    p2.Update(Frame());
                Assert.False(p2.Alive);
            });
        }

        [Fact]
        public void PickupsGiveTheirWeaponPowerUpOrLife()
        {
            InMatch(Mode.DeathMatch, (match, p1, p2) =>
            {
                // The first slot of the match's private Weapons array is reused as a still laser
                // pickup lying on p1.
                Weapon weapon = GameDriver.Field<Weapon[]>(match, "Weapons")[0];
                weapon.Alive = true;
                weapon.type = Weapon.Type.Laser;
                weapon.Position = p1.Position;
                weapon.Velocity = Vector2.Zero;
                match.UpdateWeapons(Frame());
                Assert.Equal(Player.Weapon.Laser, p1.CurrentWeapon);
                Assert.False(weapon.Alive);

                // A player who holds that weapon leaves it.
                weapon.Alive = true;
                // Nothing has moved the pickup or p1, so it overlaps again, yet it stays alive.
                match.UpdateWeapons(Frame());
                Assert.True(weapon.Alive);

                // An extra life raises p2 to 16 lives without setting a power-up; a speed-up then
                // sets the power-up with a timer of 10.
                PowerUp powerUp = GameDriver.Field<PowerUp[]>(match, "PowerUps")[0];
                powerUp.Alive = true;
                powerUp.type = PowerUp.Type.ExtraLife;
                powerUp.Position = p2.Position;
                powerUp.Velocity = Vector2.Zero;
                match.UpdatePowerUps(Frame());
                Assert.Equal(16, p2.Lives);
                Assert.Equal(Player.PowerUp.None, p2.CurrentPowerUp);

                powerUp.Alive = true;
                powerUp.type = PowerUp.Type.SpeedUp;
                match.UpdatePowerUps(Frame());
                Assert.Equal(Player.PowerUp.SpeedUp, p2.CurrentPowerUp);
                Assert.Equal(10, p2.PowerUpTimer);
            });
        }

        [Fact]
        public void PickupsEnterFromTheTopAndBottomAcrossTheWholeWidth()
        {
            InMatch(Mode.Collector, (match, p1, p2) =>
            {
                // For 200 rounds the helper kills every pickup of one kind, runs that kind's
                // update once with the given frame length, and records the first pickup's X
                // whenever its Y lies exactly on the top or bottom screen edge. Alive and Position
                // are read through reflection so that one helper serves all four pickup types.
                float[] TopAndBottomXs(object[] pickups, Action<GameTime> update, double seconds)
                {
                    List<float> xs = new List<float>();
                    for (int i = 0; i < 200; i++)
                    {
                        foreach (object pickup in pickups)
                            pickup.GetType().GetField("Alive").SetValue(pickup, false);
                        update(Frame(seconds));
                        Vector2 position = (Vector2)pickups[0].GetType().GetField("Position").GetValue(pickups[0]);
                        if (position.Y == Game.ScreenBounds.Top || position.Y == Game.ScreenBounds.Bottom)
                            xs.Add(position.X);
                    }
                    return xs.ToArray();
                }

                // Each kind gets its own frame length in seconds, passed straight into the
                // GameTime given to its update.
                foreach (float[] xs in new[]
                {
                    TopAndBottomXs(GameDriver.Field<Weapon[]>(match, "Weapons"), match.UpdateWeapons, 5),
                    TopAndBottomXs(GameDriver.Field<PowerUp[]>(match, "PowerUps"), match.UpdatePowerUps, 15),
                    TopAndBottomXs(GameDriver.Field<Number[]>(match, "Numbers"), match.UpdateNumbers, 1),
                    TopAndBottomXs(GameDriver.Field<Bomb[]>(match, "Bombs"), match.UpdateBombs, 15),
                })
                {
                    Assert.NotEmpty(xs);
                    // Some X must lie beyond the screen height, and every X must stay between 10%
                    // and 90% of the width; for a width of 1000 that is 100 to 900.
                    Assert.Contains(xs, x => x > Game.ScreenBounds.Height);
                    Assert.All(xs, x => Assert.InRange(x, Game.ScreenBounds.Width * .1f, Game.ScreenBounds.Width * .9f));
                }
            });
        }

        [Fact]
        public void NumbersApplyTheirOperatorAndAThousandBlowsThePlayerUp()
        {
            InMatch(Mode.Numbers, (match, p1, p2) =>
            {
                Number[] numbers = GameDriver.Field<Number[]>(match, "Numbers");
                foreach (Number n in numbers)
                    n.Alive = false;
                // p1 starts at 6: + 3 gives 9, - (-2) gives 11, x 2 gives 22 and / 4 gives 5.5.
                // Each operator string ends with a space, and each number is used up on contact.
                p1.Value = 6;
                foreach (var (op, value, result) in new[] { ("+ ", 3f, 9f), ("- ", -2f, 11f), ("x ", 2f, 22f), ("/ ", 4f, 5.5f) })
                {
                    Number number = numbers[0];
                    number.Alive = true;
                    number.Operator = op;
                    number.Value = value;
                    number.Position = p1.Position;
                    number.Velocity = Vector2.Zero;
                    match.UpdateNumbers(Frame());
                    Assert.False(number.Alive);
                    Assert.Equal(result, p1.Value);
                }

                foreach (Number n in numbers)
                    n.Alive = false;
                // With every number dead, a value of -1000 makes UpdateGameOver blow p1 up: p1
                // dies, its value resets to 0, and three live numbers appear at its position.
                p1.Value = -1000;
                match.UpdateGameOver(Frame());
                Assert.False(p1.Alive);
                Assert.Equal(0, p1.Value);
                Assert.Equal(3, numbers.Count(n => n.Alive && n.Position == p1.Position));
            });
        }

        [Fact]
        public void ParticlesLiveOutTheirLifetimeAndTrailsEmitAtTheirRate()
        {
            InMatch(Mode.DeathMatch, (match, p1, p2) =>
            {
                // The explosion system is both a field of the match and a component of the game.
                ParticleSystem explosion = GameDriver.Field<ParticleSystem>(match, "Explosion");
                Assert.Contains(explosion, Globals.Game.Components);
                explosion.particles.Clear();
                // One burst adds 20 to 25 particles; all of them survive an update of 0.4 s, and a
                // further update of 0.7 s removes every one.
                explosion.AddParticles(new Vector2(300, 300), Vector2.Zero);
                Assert.InRange(explosion.particles.Count, 20, 25);
                explosion.Update(Frame(0.4));
                Assert.InRange(explosion.particles.Count, 20, 25);
                explosion.Update(Frame(0.7));
                Assert.Empty(explosion.particles);

                // The rocket trail makes 45 particles a second.
                p1.EmitterSystem.particles.Clear();
                // Sixty frames of 1/60 s make one second with the emitter moving 5 units a frame,
                // so a rate of 45 a second gives 44 to 46 particles.
                for (int i = 0; i < 60; i++)
                    p1.Emitter.Update(Frame(), new Vector2(400 + 5 * i, 300));
                Assert.InRange(p1.EmitterSystem.particles.Count, 44, 46);
            });
        }

        [Fact]
        public void FreeStarsDriftOnceAFrameAndSlowDownSideways()
        {
            InMatch(Mode.ArtifactHunter, (match, p1, p2) =>
            {
                // The star is taken from p1's list before LaunchArtifacts sets p1's artifacts
                // loose, and is then given a sideways speed of 2.
                Artifact star = p1.Artifacts[0];
                match.LaunchArtifacts(p1);
                star.Position = new Vector2(640, 600);
                star.Velocity = new Vector2(2, 0);
                // One UpdatePlayers moves the star once by its velocity, from 640 to 642, and
                // slows X to 1.95–1.97, a loss of 1.5% to 2.5%.
                match.UpdatePlayers(Frame());
                Assert.Equal(642, star.Position.X);
                Assert.InRange(star.Velocity.X, 1.95f, 1.97f);
            });
        }

        [Fact]
        public void AsteroidsDriftOnceAFrameAndRocketHitsOnThemCountTowardAccuracy()
        {
            InMatch(Mode.Survivor, (match, p1, p2) =>
            {
                // A live, unfrozen asteroid is chosen so that it can drift.
                Asteroid asteroid = GameDriver.Field<Asteroid[]>(match, "Asteroids").First(a => a.Alive && !a.Frozen);
                asteroid.Position = new Vector2(640, 360);
                asteroid.Velocity = new Vector2(0.5f, 0.25f);
                match.UpdatePlayers(Frame());
                // One frame adds the velocity exactly once: (640, 360) + (0.5, 0.25).
                Assert.Equal(new Vector2(640.5f, 360.25f), asteroid.Position);

                // A rocket placed on the asteroid dies and adds one to p1's ShotsHit, the count
                // that accuracy is built from.
                Projectile rocket = Aim(p1.Rockets[0], p1, asteroid.Position);
                int hits = p1.ShotsHit;
                match.UpdatePlayers(Frame());
                Assert.False(rocket.Alive);
                Assert.Equal(hits + 1, p1.ShotsHit);
            });
        }

        [Fact]
        public void TheBombArmsOnlyAStandingBaseAndAPlayerWithoutABaseStaysDead()
        {
            InMatch(Mode.Collector, (match, p1, p2) =>
            {
                // p1 carries a bomb to the centre of p2's base while the base is down: no score
                // and no arming.
                p1.HasBomb = true;
                p2.PlayerBase.Alive = false;
                p1.Position = p2.PlayerBase.Position + p2.PlayerBase.Center;
                match.UpdatePlayers(Frame());
                Assert.Equal(0, p1.Score);
                Assert.False(p2.PlayerBase.BombArmed);

                // With the base standing, the same position arms it, scores 10 and uses up p1's
                // bomb.
                p2.PlayerBase.Alive = true;
                match.UpdatePlayers(Frame());
                Assert.Equal(10, p1.Score);
                Assert.True(p2.PlayerBase.BombArmed);
                Assert.False(p1.HasBomb);

                // With its base down, p2 stays dead through 300 updates; once the base stands
                // again, a single update brings p2 back.
                p2.PlayerBase.Alive = false;
                match.PlayerDeath(p2, p1);
                for (int i = 0; i < 300; i++)
                    p2.Update(Frame());
                Assert.False(p2.Alive);
                p2.PlayerBase.Alive = true;
                p2.Update(Frame());
                Assert.True(p2.Alive);
            });
        }
    }
}
