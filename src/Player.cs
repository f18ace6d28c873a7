/*
 * Models one gamepad-driven ship along with its fixed pools of projectiles, its power-up and
 * respawn state, and the drawing of its ship, indicators and corner HUD. The constructor sets
 * starting values and creates particle systems. LoadContent must run before Update or Draw,
 * because it fills the projectile pools, loads textures, fonts and sounds, computes Center and
 * places the Collector base, and both of those methods read all of these. Each frame Update reads
 * the pad, advances power-up timers, thrust, friction, respawn and every live projectile, and
 * calls the three fire methods, which reuse the first dead entry in the matching pool instead of
 * allocating. Draw then renders the speed trail, live projectiles, ship overlays and HUD from the
 * same fields, with static game settings (mode, retro look, sound, hearts) choosing branches
 * throughout.
 */
namespace Orbital_Arena
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    /// <summary>
    /// This is our player class
    /// </summary>
    internal class Player
    {
        /// <summary>
        /// These are the types of weapons
        /// </summary>
        public enum Weapon
        {
            /// <summary>
            /// Machine gun, the normal weapon this game has
            /// </summary>
            MachineGun = 0,

            /// <summary>
            /// Laser weapon
            /// </summary>
            Laser = 1,

            /// <summary>
            /// Rocket Launcher, leaves a particle trail behind its rockets
            /// </summary>
            RocketLauncher = 2,

            /// <summary>
            /// Ex Wife
            /// </summary>
            ExWife = 3,

            /// <summary>
            /// The mine launcher, shoots mines that slow down and self destruct after 5 seconds
            /// </summary>
            MineLauncher = 4,

            /// <summary>
            /// Shotgun - six bullets
            /// </summary>
            ShotGun = 5,

            /// <summary>
            /// Dominator - a big bouncing bullet that breaks apart into smaller ones
            /// </summary>
            Dominator = 6,

            /// <summary>
            /// Bubbler - Shoots bubbles that freeze you
            /// </summary>
            Bubbler = 7
        }

        /// <summary>
        /// The PowerUp Enumerator
        /// </summary>
        public enum PowerUp
        {
            /// <summary>
            /// No powerup, normal velocity
            /// </summary>
            None = 0,

            /// <summary>
            /// Increases the velocity
            /// </summary>
            SpeedUp = 1,

            /// <summary>
            /// Makes you invincible
            /// </summary>
            Invincibility = 2,

            /// <summary>
            /// Gives back a life that you lost
            /// </summary>
            ExtraLife = 3,

            /// <summary>
            /// Destroys every one but you
            /// </summary>
            Destroyer = 4
        }

        /// <summary>
        /// Contains a list of positions of the players ship used for the trail
        /// </summary>
        public List<Vector2> Positions = new List<Vector2>(); 

        /// <summary>
        /// The current weapon in use for this player
        /// </summary>
        public Player.Weapon CurrentWeapon;
        /// <summary>
        /// Only one power-up is held at a time; Update reads it each frame to set Invincible,
        /// Destroyer or Speeding, and counts PowerUpTimer down to return it to None.
        /// </summary>
        public Player.PowerUp CurrentPowerUp;
        
        #region Textures
        /// <summary>
        /// Gets or sets the player's ship's texture
        /// </summary>
        public Texture2D ShipTexture;

        /// <summary>
        /// Gets or sets the player's ship's turret's texture
        /// </summary>
        public Texture2D TurretTexture;

        /// <summary>
        /// Gets or sets the ship color texture
        /// </summary>
        public Texture2D ShipColorTexture;

        /// <summary>
        /// Gets or sets the ship's turrent texture
        /// </summary>
        public Texture2D TurretColorTexture;

        /// <summary>
        /// Gets or sets the player's sheilds' texture
        /// </summary>
        public Texture2D Shield;

        /// <summary>
        /// Gets or sets the indicator texture
        /// </summary>
        public Texture2D Indicator;

        /// <summary>
        /// Gets or sets the diseased indicator texture
        /// </summary>
        public Texture2D Diseased;

        /// <summary>
        /// Gets or sets the king indicator texture
        /// </summary>
        public Texture2D king;

        /// <summary>
        /// Gets or sets the HUD texture
        /// </summary>
        public Texture2D HUD;

        /// <summary>
        /// Gets or sets the respawn indicator texture
        /// </summary>
        public Texture2D Respawn;

        /// <summary>
        /// Overlay drawn on the ship while Bubbled is true, using the ship's Center as origin.
        /// </summary>
        public Texture2D Bubble;

        /// <summary>
        /// Gets or sets the Invincibility texture
        /// </summary>
        public Texture2D invincible;

        /// <summary>
        /// Gets or sets the Destroyer texture
        /// </summary>
        public Texture2D destroyer;
        #endregion

        #region Projectiles
        /// <summary>
        /// Gets or sets the player's bullets
        /// </summary>
        public Projectile[] Bullets;

        /// <summary>
        /// Gets or sets the player's lasers
        /// </summary>
        public Projectile[] Lasers;

        /// <summary>
        /// Gets or sets the players rockets
        /// </summary>
        public Projectile[] Rockets;

        /// <summary>
        /// Gets or sets the player's ex wife shots
        /// </summary>
        public Projectile[] ExWife;

        /// <summary>
        /// Gets or sets the player's mines
        /// </summary>
        public Projectile[] Mines;

        /// <summary>
        /// Gets or sets the players shotgun shots
        /// </summary>
        public Projectile[] Shots;

        /// <summary>
        /// Gets or sets the dominator 
        /// </summary>
        public Projectile[] Dominator;

        /// <summary>
        /// Gets or sets the subdominaotrs used by destroying the dominator
        /// </summary>
        public Projectile[] SubDominators;

        /// <summary>
        /// Gets or sets the bubbles
        /// </summary>
        public Projectile[] Bubbles;
        #endregion

        /// <summary>
        /// Forty trail sprites; Draw uses trail[i] for the i-th entry of Positions, which Update
        /// caps at 40 entries, so the index stays in range.
        /// </summary>
        public Trail[] trail;
        
        /// <summary>
        /// Gets or sets the position, velocity, center and HUD position for the player
        /// </summary>
        public Vector2 Position, Velocity, Center, HudPosition;

        /// <summary>
        /// Gets or sets the player's ship rotation
        /// </summary>
        public float ShipRotation;

        /// <summary>
        /// Gets or sets the player's turret rotation
        /// </summary>
        public float TurretRotation;

        /// <summary>
        /// Gets or sets the shields
        /// </summary>
        public float Shields;

        /// <summary>
        /// Gets or sets the color the player will be
        /// </summary>
        public Color Color;

        /// <summary>
        /// Gets or sets the player's name
        /// </summary>
        public string Name;
        
        /// <summary>
        /// Gets or sets the player's gamepad state
        /// </summary>
        public GamePadState PGPS;

        /// <summary>
        /// Gets or sets the bounding rectangle for the player
        /// </summary>
        public Rectangle Bounds;

        /// <summary>
        /// Gets or sets the screen limits rectangle
        /// </summary>
        public Rectangle ScreenLimits;

        /// <summary>
        /// Gets or sets the boundign sphere for the destroyer powerup
        /// </summary>
        public BoundingSphere DestroyerBounds;

        /// <summary>
        /// Gets or sets the game'd font
        /// </summary>
        public SpriteFont Font;

        /// <summary>
        /// Used only for the infinity sign in the HUD when lives are unlimited.
        /// </summary>
        public SpriteFont SpecialFont;

        /// <summary>
        /// Created in LoadContent for every player, but its position, ID and bounds are set only in
        /// the Collector mode, where respawning also depends on it being alive.
        /// </summary>
        public Base PlayerBase;

        /// <summary>
        /// Contains the players artifacts picked up
        /// </summary>
        public List<Artifact> Artifacts = new List<Artifact>();
        
        /// <summary>
        /// Sets starting values only: 15 lives, full shields, the machine gun, no power-up and base
        /// Speed 0.2. The particle systems are created here but joined to the game's components in
        /// LoadContent, and the projectile pools, textures and Center stay null or zero until then,
        /// so LoadContent must run before Update or Draw. playerNumber becomes both Number, cast to
        /// PlayerIndex for the pad and HUD corner, and PlayerID, which marks this player's
        /// projectiles.
        /// </summary>
        public Player(int playerNumber, Color color, string playerName, Vector2 StartPosition)
        {
            // DrawOrder 100 makes the game draw these systems after components with a lower draw
            // order, so particles appear on top of them.
            this.EmitterSystem = new ParticleSystem(Globals.Game, "Particles/RocketEmitterSettings") {DrawOrder = 100};
           
            // Emitter is bound to EmitterSystem; Update moves it along with each live rocket.
            this.Emitter = new ParticleEmitter(this.EmitterSystem, 45f,Vector2.Zero);
            this.ProjectileExplosion = new ParticleSystem(Globals.Game, "Particles/ProjectileExplosionSettings") { DrawOrder = 100};

            // The hearts systems mirror the normal ones, and Game.Hearts picks which pair is used
            // for rocket trails and dominator bursts.
            this.HeartsEmitterSystem = new ParticleSystem(Globals.Game, "Particles/HeartsRocketEmitterSettings") { DrawOrder = 100 };

            this.HeartsEmitter = new ParticleEmitter(this.HeartsEmitterSystem, 45f, Vector2.Zero);
            this.HeartsProjectileExplosion = new ParticleSystem(Globals.Game, "Particles/HeartsProjectileExplosionSettings") { DrawOrder = 100 };
            this.ShipRotation = 0;
            this.TurretRotation = 0;
            this.Velocity = Vector2.Zero;
            this.Position = StartPosition;
            this.Number = playerNumber;
            this.Name = playerName;
            this.Color = color;
            this.CurrentWeapon = Weapon.MachineGun;
            this.CurrentPowerUp = PowerUp.None;
            this.PlayerID = playerNumber;
            this.Alive = true;
            this.Score = 0f;
            this.Lives = 15;
            this.Shields = 1f;
            this.SheildRotation = 0f;
            this.NeedsSpawn = false;
            this.Infected = false;
            this.SpawnTimer = 0;
            this.ShotsFired = 0;
            this.RespawnIndicatorTimer = 0f;
            this.Accuracy = 0;
            this.ShotsHit = 0;
            this.Value = 0f;
            this.King = false;
            this.Bubbled = false;
            // 0.2 is the base Speed; Update restores it on every frame that SpeedUp is not active.
            this.Speed = 0.2f;
            this.PowerUpTimer = 0f;
            this.Speeding = false;
        }

        /// <summary>
        /// Loads this player's content
        /// </summary>
        /// <param name="Content">The content manager</param>
        public void LoadContent(ContentManager Content)
        {
            // Keeps the systems from being added twice if LoadContent runs again; only
            // EmitterSystem is checked, so all four are added or skipped together.
            if (!Globals.Game.Components.Contains(this.EmitterSystem))
            {
                Globals.Game.Components.Add(EmitterSystem);
                Globals.Game.Components.Add(this.ProjectileExplosion);
                Globals.Game.Components.Add(this.HeartsProjectileExplosion);
                Globals.Game.Components.Add(this.HeartsEmitterSystem);
            }
            // Fixed-size pools: firing reuses the first dead entry, so these lengths are the most
            // shots of each kind alive at once (20 bullets, 3 rockets, one dominator). Bullets,
            // Lasers, Shots and SubDominators are filled by a single loop over Bullets.Length, so
            // those four must stay the same length.
            this.Bullets = new Projectile[20];
            this.Lasers = new Projectile[20];
            this.Shots = new Projectile[20];
            this.ExWife = new Projectile[50];
            this.Rockets = new Projectile[3];
            this.Dominator = new Projectile[1];
            this.SubDominators = new Projectile[20];
            this.Mines = new Projectile[3];
            this.Bubbles = new Projectile[3];

            // Retro mode swaps the ship, shield, destroyer, projectile and artifact textures; the
            // turret, overlays, HUD, trail and fonts loaded below are shared by both looks.
            if (Game.RetroMode)
            {
                this.ShipTexture = Content.Load<Texture2D>("Textures/Player/RetroMode/Ship");

                this.Shield = Content.Load<Texture2D>("Textures/Player/RetroMode/Shield");

                this.destroyer = Content.Load<Texture2D>("Textures/Player/RetroMode/Destroyer");

                for (var i = 0; i < this.Bullets.Length; i++)
                {
                    this.Bullets[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/RetroMode/Bullet"));
                    this.Lasers[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/RetroMode/Laser"));
                    this.Shots[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/RetroMode/Shot"));
                    this.SubDominators[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/RetroMode/SubDominator"));
                }

                // The bound 3 must match the Rockets, Mines and Bubbles pool sizes; changing a
                // pool size needs this bound changed too.
                for (var i = 0; i < 3; i++)
                {
                    this.Rockets[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/RetroMode/Rocket"));
                    this.Mines[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/RetroMode/Mine"));
                    this.Bubbles[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/RetroMode/Bubble"));
                }

                for (var i = 0; i < 1; i++)
                {
                    this.Dominator[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/RetroMode/Dominator"));
                }

                // The bound 50 must match the ExWife pool size.
                for (var i = 0; i < 50; i++)
                {
                    this.ExWife[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/RetroMode/ExWife"));
                }

                // Appends three Artifact objects to the player's list on each call; the
                // ArtifactHunter indicator is drawn while this list is non-empty.
                for (var i = 0; i < 3; i++)
                {
                    this.Artifacts.Add(new Artifact(Content.Load<Texture2D>("Textures/Game/RetroMode/Artifact")));
                }
            }
            else
            {
                this.ShipTexture = Content.Load<Texture2D>("Textures/Player/Ship");

                this.destroyer = Content.Load<Texture2D>("Textures/Player/Destroyer");

                this.Shield = Content.Load<Texture2D>("Textures/Player/Shield");

                for (var i = 0; i < this.Bullets.Length; i++)
                {
                    this.Bullets[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/Bullet"));
                    this.Lasers[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/Laser"));
                    this.Shots[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/Shot"));
                    this.SubDominators[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/SubDominator"));
                }

                // The bound 3 must match the Rockets, Mines and Bubbles pool sizes, as in the
                // retro branch.
                for (var i = 0; i < 3; i++)
                {
                    this.Rockets[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/Rocket"));
                    this.Mines[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/Mine"));
                    this.Bubbles[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/Bubble"));
                }

                for (var i = 0; i < 1; i++)
                {
                    this.Dominator[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/Dominator"));
                }

                for (var i = 0; i < 50; i++)
                {
                    this.ExWife[i] = new Projectile(Content.Load<Texture2D>("Textures/Game/ExWife"));
                }

                for (var i = 0; i < 3; i++)
                {
                    this.Artifacts.Add(new Artifact(Content.Load<Texture2D>("Textures/Game/Artifact")));
                }
            }

            this.invincible = Content.Load<Texture2D>("Textures/Player/Invincible");

            this.TurretTexture = Content.Load<Texture2D>("Textures/Player/Turret");

            this.ShipColorTexture = Content.Load<Texture2D>("Textures/Player/ShipColor");
            
            this.TurretColorTexture = Content.Load<Texture2D>("Textures/Player/TurretColor");

            this.Indicator = Content.Load<Texture2D>("Textures/Player/Indicator");

            // PlayerBase exists in every mode, but only the Collector block below gives it a
            // position, an owner and bounds.
            this.PlayerBase = new Base(Content.Load<Texture2D>("Textures/Game/Base"));

            this.Diseased = Content.Load<Texture2D>("Textures/Player/Diseased");

            this.Respawn = Content.Load<Texture2D>("Textures/Player/Respawn");
            this.Bubble = Content.Load<Texture2D>("Textures/Game/Bubbled");
            this.HUD = Content.Load<Texture2D>("Textures/Player/HUD");
            this.king = Content.Load<Texture2D>("Textures/Player/King");
            this.Bomb = Content.Load<Texture2D>("Textures/Player/Bomb");
            // Forty trail sprites, one for each entry Positions can hold during SpeedUp.
            this.trail = new Trail[40];
            for (int i = 0; i < 40; i++)
            {
                this.trail[i] = new Trail(Content.Load<Texture2D>("Textures/Game/Trail"));
            }
            this.Font = Content.Load<SpriteFont>("Fonts/GameFont");

            this.SpecialFont = Content.Load<SpriteFont>("Fonts/SpecialCharacters");

            // Center is half the ship texture size, e.g. (32, 32) for a 64×64 texture; it is the
            // draw origin for ship, turret and bubble overlay, and part of the edge margin in
            // Update.
            this.Center = new Vector2(this.ShipTexture.Width / 2, this.ShipTexture.Height / 2);

            // Rectangle is a struct, so this is a copy: a later change to Game.ScreenBounds does
            // not reach the ship clamp or dominator bounce until LoadContent runs again.
            this.ScreenLimits = Game.ScreenBounds;

            // Load in all the SoundEffects
            this.Laser = Content.Load<SoundEffect>("SoundFX/LaserShot"); this.Laser.CreateInstance();
            this.MachineGun = Content.Load<SoundEffect>("SoundFX/MachineGunShot"); this.MachineGun.CreateInstance();
            this.Repeater = Content.Load<SoundEffect>("SoundFX/RepeaterShot"); this.Repeater.CreateInstance();
            this.Rocket = Content.Load<SoundEffect>("SoundFX/RocketShot"); this.Rocket.CreateInstance();
            this.ShotGun = Content.Load<SoundEffect>("SoundFX/ShotGunShot"); this.ShotGun.CreateInstance();
            this.dominator = Content.Load<SoundEffect>("SoundFX/DominatorShot"); this.dominator.CreateInstance();
            this.SubDominator = Content.Load<SoundEffect>("SoundFX/SubDominatorShot"); this.SubDominator.CreateInstance();
            this.Bubbler = Content.Load<SoundEffect>("SoundFX/BubblerShot"); this.Bubbler.CreateInstance();
            this.Mine = Content.Load<SoundEffect>("SoundFX/MineShot"); this.Mine.CreateInstance();

            // In Collector each base sits on its own side of the safe area: player one top centre,
            // two on the right edge midway down, three on the left edge midway down, four bottom
            // centre.
            if (GameplayScreen.gameType == GameplayScreen.GameType.Collector)
            {
                // PlayerIndex values count from zero, so Number 0 is player one.
                if (this.Number == (int)PlayerIndex.One)
                    this.PlayerBase.Position = new Vector2(Game.SafeBounds.Width / 2 - this.PlayerBase.Center.X, Game.SafeBounds.Y);
                if (this.Number == (int)PlayerIndex.Two)
                    this.PlayerBase.Position = new Vector2(Game.SafeBounds.Width - this.PlayerBase.Texture.Width, Game.SafeBounds.Height/2 -this.PlayerBase.Center.Y);
                if (this.Number == (int)PlayerIndex.Three)
                    this.PlayerBase.Position = new Vector2(Game.SafeBounds.X, Game.SafeBounds.Height / 2 - this.PlayerBase.Center.Y);
                if (this.Number == (int)PlayerIndex.Four)
                    this.PlayerBase.Position = new Vector2(Game.SafeBounds.Width / 2 - this.PlayerBase.Center.X, Game.SafeBounds.Height - this.PlayerBase.Texture.Height);

                // BaseID ties the base to its owner's PlayerID, and Bounds is built from the final
                // position and the texture size.
                this.PlayerBase.BaseID = this.PlayerID;
                this.PlayerBase.Alive = true;
                this.PlayerBase.Bounds = new Rectangle((int)this.PlayerBase.Position.X, (int)this.PlayerBase.Position.Y, this.PlayerBase.Texture.Width, this.PlayerBase.Texture.Height);
            }
            
        }

        /// <summary>
        /// Gets or sets the player number
        /// </summary>
        public int Number;

        /// <summary>
        /// Gets or sets the amount of lives the player has left
        /// </summary>
        public int Lives;

        /// <summary>
        /// Gets or sets the number of the ID they are assigned, used with eachother projectiles
        /// </summary>
        public int PlayerID;

        /// <summary>
        /// Gets or sets a value indicating whether they are alive
        /// </summary>
        public bool Alive;

        /// <summary>
        /// Gets or sets the score of the player
        /// </summary>
        public float Score;

        /// <summary>
        /// Shown as a whole number above the ship in the Numbers mode; this class only sets it to
        /// zero.
        /// </summary>
        public float Value;

        /// <summary>
        /// Gets or sets a value indicating whether this player needs a spawn
        /// </summary>
        public bool NeedsSpawn;

        /// <summary>
        /// Counts Update calls, not seconds, while NeedsSpawn is set: the ship is repositioned at
        /// 180 and revived from 240 on.
        /// </summary>
        public int SpawnTimer;

        /// <summary>
        /// Incremented once per projectile launched, so each shotgun pellet and each sub-dominator
        /// counts separately.
        /// </summary>
        public int ShotsFired;

        public int Accuracy;

        public int ShotsHit;

        /// <summary>
        /// In TheDiseased mode this shows the diseased icon, and on respawn it sends the ship to
        /// the fixed point (100, 100) instead of a random spot.
        /// </summary>
        public bool Infected;

        /// <summary>
        /// While true, stick thrust is ignored though rotation and firing still work, and a bubble
        /// overlay is drawn; Update clears it once BubbleTimer reaches zero.
        /// </summary>
        public bool Bubbled;

        /// <summary>
        /// Shows the king icon over the ship in the King mode.
        /// </summary>
        public bool King;

        /// <summary>
        /// Recomputed every Update from CurrentPowerUp while alive; Draw uses it for the
        /// invincibility overlay and HUD label.
        /// </summary>
        public bool Invincible;

        /// <summary>
        /// Recomputed every Update from CurrentPowerUp; while true, DestroyerBounds is rebuilt at
        /// the ship each frame.
        /// </summary>
        public bool Destroyer;

        /// <summary>
        /// True only while SpeedUp runs; it drives the position trail and the doubled Speed.
        /// </summary>
        public bool Speeding;

        /// <summary>
        /// Shows the bomb icon over the ship in the Collector mode.
        /// </summary>
        public bool HasBomb;

        /// <summary>
        /// Shield sprite angle in radians, advanced by 0.6 on every Draw call so the shield spins.
        /// </summary>
        public float SheildRotation;

        /// <summary>
        /// Seconds since the last rapid-fire shot; FireProjectile is called once it passes 0.2 with
        /// the aim stick held, then it is reset to zero.
        /// </summary>
        public float ProjectileTimer;

        /// <summary>
        /// Opacity of the respawn banner: set to 1 on revival and lowered by 0.0035 per Draw while
        /// above zero.
        /// </summary>
        public float RespawnIndicatorTimer;

        /// <summary>
        /// Cooldown for the ExWife weapon; FireUndelayedProjectile adds to it once per pool entry
        /// visited, not once per frame.
        /// </summary>
        public float UndelayedProjectileTimer;

        /// <summary>
        /// Seconds since the last delayed shot; FireDelayedProjectile is called once it exceeds 1
        /// with the aim stick held.
        /// </summary>
        public float DelayedProjectileTimer;

        /// <summary>
        /// Seconds of bubble freeze left; Update counts it down even while the ship is dead.
        /// </summary>
        public float BubbleTimer;

        /// <summary>
        /// Thrust multiplier on stick deflection: 0.2 normally, 0.4 during SpeedUp.
        /// </summary>
        public float Speed;

        /// <summary>
        /// Seconds left on the current power-up, shared by every power-up kind; the constructor
        /// sets it to zero, so a power-up assigned with a zero timer ends on the next Update.
        /// </summary>
        public float PowerUpTimer;

        /// <summary>
        /// Angle of the destroyer sprite, lowered by 0.05 radians per Draw while Destroyer is on.
        /// </summary>
        public float DestroyerRotation;

        /// <summary>
        /// Rocket trail emitter, fed each Update with every live rocket's position when hearts are
        /// off; HeartsEmitter takes its place when they are on.
        /// </summary>
        public ParticleEmitter Emitter;

        /// <summary>
        /// Backing system for Emitter; it and the three other systems are added to the game's
        /// components in LoadContent so the game updates and draws them.
        /// </summary>
        public  ParticleSystem EmitterSystem;

        /// <summary>
        /// Burst shown where a dominator splits when hearts are off; HeartsProjectileExplosion is
        /// used when they are on.
        /// </summary>
        public ParticleSystem ProjectileExplosion;

        public ParticleEmitter HeartsEmitter;

        public ParticleSystem HeartsEmitterSystem;

        public ParticleSystem HeartsProjectileExplosion;

        /// <summary>
        /// Shot sounds loaded in LoadContent and played by the fire methods and the dominator
        /// split, each only when Game.SoundEffects is on.
        /// </summary>
        SoundEffect Laser;

        SoundEffect MachineGun;

        /// <summary>
        /// Played for each ExWife shot.
        /// </summary>
        SoundEffect Repeater;

        SoundEffect Rocket;

        SoundEffect ShotGun;

        SoundEffect dominator;

        /// <summary>
        /// Played when a dominator splits.
        /// </summary>
        SoundEffect SubDominator;

        SoundEffect Bubbler;

        SoundEffect Mine;

        /// <summary>
        /// Icon drawn over the ship when HasBomb is set in the Collector mode.
        /// </summary>
        public Texture2D Bomb;

        /// <summary>
        /// One instance shared by all players, so every respawn point draws from a single random
        /// sequence.
        /// </summary>
        static Random random = new Random();

        /// <summary>
        /// This method updates the player based of their game pad state
        /// </summary>
        /// <param name="gameTime">gametMethod from game</param>
        public void Update(GameTime gameTime)
        {
            // Create the center of the player with a bounding rectangle
            this.Bounds = new Rectangle((int)this.Position.X - (this.ShipTexture.Width / 4), (int)this.Position.Y - (this.ShipTexture.Height / 4), this.ShipTexture.Width / 2, this.ShipTexture.Height / 2);
            
            // create the playerindex by its number
            PlayerIndex player = (PlayerIndex)this.Number;            
            
            // Create the personal gamepad state
            GamePadState GPS = GamePad.GetState(player, GamePadDeadZone.None);

         
            // Players seem to be alive..?
            if (this.Alive)
            {
                // Power-up blocks run only while alive, so PowerUpTimer pauses while the ship is
                // dead. Each block clears its own flag when another power-up is current, which
                // keeps at most one of Invincible, Destroyer and Speeding set.
                if (this.CurrentPowerUp == PowerUp.Invincibility)
                {
                    this.Invincible = true;
                    // Counts down in seconds: a timer of 10 with 1/60 s frames lasts about 600
                    // updates.
                    this.PowerUpTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (this.PowerUpTimer <= 0f)
                    {
                        this.Invincible = false;
                        this.CurrentPowerUp = PowerUp.None;
                    }
                }
                else
                {
                    this.Invincible = false;
                }

                if (this.CurrentPowerUp == PowerUp.Destroyer)
                {
                    this.Destroyer = true;
                    // Rebuilt every frame at the ship's position with radius 55 and z 1, and
                    // refreshed only while this power-up is active.
                    this.DestroyerBounds = new BoundingSphere(new Vector3(this.Position, 1), 55);
                    this.PowerUpTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (this.PowerUpTimer <= 0f)
                    {
                        this.Destroyer = false;
                        this.CurrentPowerUp = PowerUp.None;
                    }
                }
                else
                {
                    this.Destroyer = false;
                }

                if (this.CurrentPowerUp == PowerUp.SpeedUp)
                {
                    this.Speed = 0.4f;
                    this.Speeding = true;
                    // One position is recorded per frame during SpeedUp; with the trim below, the
                    // trail holds the last 40 frames.
                    this.Positions.Add(this.Position);
                    this.PowerUpTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (this.PowerUpTimer <= 0f)
                    {
                        this.Speed = 0.2f;
                        this.CurrentPowerUp = PowerUp.None;
                        this.Speeding = false;
                    }
                    // Trimming after adding keeps at most 40 entries, matching the 40 trail
                    // sprites Draw indexes.
                    if (this.Positions.Count > 40) this.Positions.RemoveAt(0);
                }
                else
                {
                    this.Speed = 0.2f;
                    this.Speeding = false;
                }

                // Once SpeedUp ends, including on the frame it expires, the trail drains one entry
                // per frame until empty.
                if (!this.Speeding && this.Positions.Count > 0)
                {
                    this.Positions.RemoveAt(0);
                }

                // add +=gametime to the projectile timer
                this.ProjectileTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                // Both shot timers advance while alive whether or not the aim stick is held, so
                // the first shot after a pause fires at once.
                this.DelayedProjectileTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                // Handle the rotation and shooting
                if (GPS.ThumbSticks.Left.Length() > 0.3 || GPS.ThumbSticks.Left.Length() < -0.3)
                {
                    // Atan2 of (−Y, X) turns the stick's up-positive Y into screen space, where Y
                    // grows downward; e.g. stick straight up (0, 1) gives −π/2, pointing the ship
                    // up. A deflection of 0.3 or less keeps the last angle.
                    this.ShipRotation = (float)Math.Atan2(GPS.ThumbSticks.Left.Y * -1, GPS.ThumbSticks.Left.X);
                }

                if (GPS.ThumbSticks.Right.Length() > 0.3 || GPS.ThumbSticks.Right.Length() < -0.3)
                {
                    // The turret aims along the right stick the same way, and holding it past 0.3
                    // is what fires; all three fire methods are tried each frame and each ignores
                    // weapons it does not handle.
                    this.TurretRotation = (float)Math.Atan2(GPS.ThumbSticks.Right.Y * -1, GPS.ThumbSticks.Right.X);

                    // Rapid-fire weapons fire at most once per 0.2 s, about five shots a second.
                    if (this.ProjectileTimer > 0.2)
                    {
                        this.FireProjectile();
                        this.ProjectileTimer = 0;
                    }

                    if (this.DelayedProjectileTimer > 1)
                    {
                        this.FireDelayedProjectile();
                        this.DelayedProjectileTimer = 0;
                    }

                    // No gate here: FireUndelayedProjectile keeps its own cooldown.
                    this.FireUndelayedProjectile(gameTime);
                }

                // Handle the velocity
                if (GPS.ThumbSticks.Left.X > 0.1 && Velocity.X < 5)
                {
                    // Thrust adds deflection times Speed per frame only while that axis is below 5
                    // in that direction, so speed can overshoot slightly: 4.9 plus full deflection
                    // at Speed 0.4 gives 5.3. While Bubbled no thrust is added, but the ship keeps
                    // drifting.
                    if (!this.Bubbled)
                    this.Velocity.X += GPS.ThumbSticks.Left.X * this.Speed;
                }

                if ((GPS.ThumbSticks.Left.X < -0.1) && Velocity.X > -5)
                {
                    if (!this.Bubbled)
                    this.Velocity.X += GPS.ThumbSticks.Left.X * this.Speed;
                }

                // Stick Y is up-positive and is subtracted from Position.Y below, so pushing up
                // moves the ship up the screen.
                if (GPS.ThumbSticks.Left.Y > 0.1 && Velocity.Y < 5)
                {
                    if (!this.Bubbled)
                    this.Velocity.Y += GPS.ThumbSticks.Left.Y * this.Speed;
                }

                if (GPS.ThumbSticks.Left.Y < -0.1 && Velocity.Y > -5)
                {
                    if (!this.Bubbled)
                    this.Velocity.Y += GPS.ThumbSticks.Left.Y * this.Speed;
                }

                // Add friction
                else
                {
                    // This friction sits in the else of the Y-down check alone, so it runs on both
                    // axes in every frame the stick is not pushed down past −0.1. Each step
                    // removes 1/50 of the velocity, a 2% decay: 5 becomes 4.9, then 4.802.
                    if (this.Velocity.X > 0)
                    {
                        this.Velocity.X -= this.Velocity.X / 50;
                    }

                    if (this.Velocity.X < 0)
                    {
                        // For negative X, X / 50 * −1 is positive, so this also moves the value 2%
                        // toward zero.
                        this.Velocity.X += this.Velocity.X / 50 * -1;
                    }

                    if (this.Velocity.Y > 0)
                    {
                        this.Velocity.Y -= this.Velocity.Y / 50;
                    }

                    if (this.Velocity.Y < 0)
                    {
                        this.Velocity.Y += this.Velocity.Y / 50 * -1;
                    }
                }

                // Update the position on the X and Y
                this.Position.X += this.Velocity.X;
                // Velocity is kept with up positive while screen Y grows downward, hence the
                // subtraction.
                this.Position.Y -= this.Velocity.Y;

            }

            // The bubble timer runs outside the Alive check, so a freeze keeps counting down while
            // the ship waits to respawn.
            if (Bubbled)
            {
                this.BubbleTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (BubbleTimer <= 0f)
                    this.Bubbled = false;
            }

            // Respawn is counted in Update calls: at 60 per second, 180 calls (3 s) move the ship
            // and 240 (4 s) bring it back.
            if (this.NeedsSpawn)
            {
                // Counting stops at 240 so the revival checks below can keep waiting there, e.g.
                // until a Collector base condition holds.
                if (this.SpawnTimer < 240)
                {
                    this.SpawnTimer++;
                }

                if (this.SpawnTimer == 180)
                {
                    // Infected players reappear at (100, 100); others at a random point within 500
                    // px horizontally and 280 px vertically of the screen centre, e.g. random
                    // values 0.5 and 0.5 give the exact centre.
                    if (this.Infected)
                    {
                        this.Position = new Vector2(100, 100);
                    }
                    else
                    {
                        this.Position = new Vector2(this.ScreenLimits.Width / 2, this.ScreenLimits.Height / 2)
                                        + new Vector2(MathHelper.Lerp(-500, 500, (float)random.NextDouble()), MathHelper.Lerp(-280f, 280f, (float)random.NextDouble()));
                    }
                    // Reset at 180 so the ship is still, unrotated and on the machine gun before
                    // it becomes alive at 240.
                    this.Velocity = Vector2.Zero;
                    this.ShipRotation = 0f;
                    this.TurretRotation = 0f;
                    this.CurrentWeapon = Weapon.MachineGun;
                }

                // Outside Collector a ship returns while it has a life left or lives are infinite;
                // reviving spends one life, restores full shields and starts the fading respawn
                // banner. With Lives at 0 and finite lives, NeedsSpawn stays set and the ship
                // stays dead.
                if (this.SpawnTimer >= 240 && (this.Lives >= 1 || GameplayScreen.InfinteLives) && GameplayScreen.gameType != GameplayScreen.GameType.Collector)
                {
                    this.Alive = true;
                    this.NeedsSpawn = false;
                    this.Shields = 1f;
                    this.Lives--;
                    this.RespawnIndicatorTimer = 1f;
                }
                else if(this.SpawnTimer >= 240 && GameplayScreen.gameType == GameplayScreen.GameType.Collector && PlayerBase.Alive)
                {
                    // In Collector revival depends only on the player's base being alive, not on
                    // Lives, though Lives is still decremented.
                    this.Alive = true;
                    this.NeedsSpawn = false;
                    this.Shields = 1f;
                    this.Lives--;
                    this.RespawnIndicatorTimer = 1f;
                }
            }

            // If we reach a screen edge, undo the movement on that axis
            if (this.Position.X + this.Center.X + 10 >= this.ScreenLimits.Width)
            {
                // Edge handling undoes this frame's move on that axis instead of clamping; Center
                // plus the 10 px margin keeps the sprite on screen. Velocity is kept, so the ship
                // presses against the edge until the stick turns it.
                this.Position.X -= this.Velocity.X;  
            }

            if (this.Position.X - this.Center.X - 10 <= 0)
            {
                this.Position.X -= this.Velocity.X;
            }

            if (this.Position.Y + this.Center.Y + 10 >= this.ScreenLimits.Height)
            {
                // Y movement was subtracted, so adding Velocity.Y back undoes it.
                this.Position.Y += this.Velocity.Y;
            }

            if (this.Position.Y - this.Center.Y - 10 <= 0)
            {
                this.Position.Y += this.Velocity.Y;
            }

            // Update the bullets
            foreach (Projectile p in this.Bullets)
            {
                // Straight-line projectiles move by their velocity each frame and go back to their
                // pool once their position leaves Game.ScreenBounds; hits are not handled here.
                if (p.Alive)
                {
                    p.Position += p.Velocity;
                    if (!Game.ScreenBounds.Contains(new Point((int)p.Position.X, (int)p.Position.Y)))
                    {
                        p.Alive = false;
                    }
                }
            }

            // Update the lasers
            foreach (Projectile p in this.Lasers)
            {
                if (p.Alive)
                {
                    p.Position += p.Velocity;

                    if (!Game.ScreenBounds.Contains(new Point((int)p.Position.X, (int)p.Position.Y)))
                    {
                        p.Alive = false;
                    }
                }
            }

            // Update the ExWife
            foreach (Projectile p in this.ExWife)
            {
                if (p.Alive)
                {
                    p.Position += p.Velocity;

                    if (!Game.ScreenBounds.Contains(new Point((int)p.Position.X, (int)p.Position.Y)))
                    {
                        p.Alive = false;
                    }
                }
            }

            // Update the rocket
            foreach (Projectile p in this.Rockets)
            {
                // The trail emitter receives the rocket's position before it moves; with hearts
                // on, the hearts emitter is used instead.
                if (p.Alive)
                {
                    // Update the emitter
                    if (Game.Hearts)
                        this.HeartsEmitter.Update(gameTime, p.Position);
                    else
                        this.Emitter.Update(gameTime, p.Position);

                    p.Position += p.Velocity;

                    if (!Game.ScreenBounds.Contains(new Point((int)p.Position.X, (int)p.Position.Y)))
                    {
                        p.Alive = false;
                    }
                }
            }

            // Update the buckz
            foreach (Projectile p in this.Shots)
            {
                if (p.Alive)
                {
                    p.Position += p.Velocity;

                    if (!Game.ScreenBounds.Contains(new Point((int)p.Position.X, (int)p.Position.Y)))
                    {
                        p.Alive = false;
                    }
                }
            }

            // Update the bubbles
            foreach (Projectile p in this.Bubbles)
            {
                if (p.Alive)
                {
                    p.Position += p.Velocity;

                    if (!Game.ScreenBounds.Contains(new Point((int)p.Position.X, (int)p.Position.Y)))
                    {
                        p.Alive = false;
                    }
                }
            }

            // Update the mines
            foreach (Projectile p in this.Mines)
            {
                // Mines lose 2% of their speed per frame, so one fired at 5 creeps to a near stop.
                // After 5 s the Timer set at launch reaches zero and SelfDestruct is raised, while
                // the mine itself stays alive here.
                if (p.Alive)
                {
                    // Slow down the mine
                    if (p.Velocity.X > 0)
                    {
                        p.Velocity.X -= p.Velocity.X / 50;
                    }

                    if (p.Velocity.X < 0)
                    {
                        p.Velocity.X += p.Velocity.X / 50 * -1;
                    }

                    if (p.Velocity.Y > 0)
                    {
                        p.Velocity.Y -= p.Velocity.Y / 50;
                    }

                    if (p.Velocity.Y < 0)
                    {
                        p.Velocity.Y += p.Velocity.Y / 50 * -1;
                    }

                    p.Timer -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                    if (p.Timer <= 0f)
                        p.SelfDestruct = true;

                    p.Position += p.Velocity;

                    if (!Game.ScreenBounds.Contains(new Point((int)p.Position.X, (int)p.Position.Y)))
                    {
                        p.Alive = false;
                    }
                }
            }

            // Update the dominators :u
            foreach (Projectile p in this.Dominator)
            {
                // The dominator reflects off the four ScreenLimits edges, testing its centre
                // against half the texture size, and its rotation is recomputed from the new
                // velocity so the sprite faces its travel direction.
                if (p.Alive)
                {
                    // Make it bounce
                    if (p.Position.X + p.Texture.Width - p.Texture.Width / 2 >= ScreenLimits.Width)
                    {
                        p.Velocity.X *= -1;
                        p.Rotation = (float)Math.Atan2(p.Velocity.Y, p.Velocity.X);
                    }

                    if (p.Position.X - p.Texture.Width / 2 <= 0)
                    {
                        p.Velocity.X *= -1;
                        p.Rotation = (float)Math.Atan2(p.Velocity.Y, p.Velocity.X);
                    }

                    if (p.Position.Y + p.Texture.Height - p.Texture.Height / 2 >= ScreenLimits.Height)
                    {
                        p.Velocity.Y *= -1;
                        p.Rotation = (float)Math.Atan2(p.Velocity.Y, p.Velocity.X);
                    }

                    if (p.Position.Y - p.Texture.Height / 2 <= 0)
                    {
                        p.Velocity.Y *= -1;
                        p.Rotation = (float)Math.Atan2(p.Velocity.Y, p.Velocity.X);
                    }

                    // Timer starts at 3 s when fired; from 1.5 s left it loses 2% of its speed per
                    // frame, slowing before it splits.
                    if (p.Timer < 1.5)
                    {
                        if (p.Velocity.X > 0)
                        {
                            p.Velocity.X -= p.Velocity.X / 50;
                        }

                        if (p.Velocity.X < 0)
                        {
                            p.Velocity.X += p.Velocity.X / 50 * -1;
                        }

                        if (p.Velocity.Y > 0)
                        {
                            p.Velocity.Y -= p.Velocity.Y / 50;
                        }

                        if (p.Velocity.Y < 0)
                        {
                            p.Velocity.Y += p.Velocity.Y / 50 * -1;
                        }
                    }

                    p.Timer -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                    if (p.Timer <= 0f)
                        p.BreakApart = true;

                    // BreakApart is checked in the same frame, after this move, so the split
                    // happens at the final position.
                    p.Position += p.Velocity;

                    if (p.BreakApart)
                    {
                        if (Game.SoundEffects)
                            SubDominator.Play();
                        if (Game.Hearts)
                            this.HeartsProjectileExplosion.AddParticles(p.Position, Vector2.Zero);
                        else
                            this.ProjectileExplosion.AddParticles(p.Position, Vector2.Zero);
                        p.Alive = false;
                        // Twenty pieces fan out from 360° in 18° steps (360, 342, … 18), a full
                        // circle at speed 20. Each takes the first dead SubDominator and the angle
                        // only advances on success, so with 5 free entries only the angles 360 to
                        // 288 are used.
                        float rot = 360f;

                        for (int i = 0; i < 20; i++)
                        {
                            foreach (Projectile t in this.SubDominators)
                            {
                                if (!t.Alive)
                                {
                                    // Each piece counts as a fired shot and carries the owner's
                                    // PlayerID.
                                    this.ShotsFired++;
                                    t.ProjectileID = this.PlayerID;
                                    t.Alive = true;
                                    t.Position = p.Position;
                                    t.Velocity = (new Vector2((float)Math.Cos(MathHelper.ToRadians(rot)), (float)Math.Sin(MathHelper.ToRadians(rot)))) * 20;
                                    t.Rotation = MathHelper.ToRadians(rot);
                                    rot -= 18f;
                                    break;
                                }
                            }
                        }

                        // Reset so the pooled dominator starts clean when it is fired again.
                        p.BreakApart = false;
                    }
                }
            }
            // Update the sub dominators
          foreach (Projectile p in this.SubDominators)
          {
              // Sub-dominators fly straight and retire at the screen edge like bullets.
              if (p.Alive)
              {
                  p.Position += p.Velocity;

                  if (!Game.ScreenBounds.Contains(new Point((int)p.Position.X, (int)p.Position.Y)))
                  {
                      p.Alive = false;
                  }
              }
          }
            // Shields refill by 0.002 per Update, e.g. from 0 to 1 in 500 calls, about 8 s at 60
            // per second; this runs even while dead.
            if (this.Shields < 1)
                this.Shields += 0.002f;

            // Stored last, so during the next frame PGPS holds this frame's pad state.
            this.PGPS = GPS;
        }

        /// <summary>
        /// This method fires the undelayed weapon shots
        /// </summary>
        public void FireUndelayedProjectile(GameTime gameTime)
        {          
                // Only ExWife is handled here; Update calls this every frame the aim stick is held
                // past 0.3.
                switch (this.CurrentWeapon)
                {
                    case Weapon.ExWife:

                        foreach (Projectile p in this.ExWife)
                        {
                            // The timer grows once for each pool entry the loop visits, not once
                            // per frame: if nothing fires, all 50 entries add the frame time, 50 ×
                            // 1/60 ≈ 0.83 per frame, so the 3 threshold is crossed during the
                            // fourth frame and shots come about every four frames. The shot uses
                            // the first dead entry reached after the total passes 3.
                            this.UndelayedProjectileTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            if (!p.Alive && (this.UndelayedProjectileTimer >= 3f))
                            {
                                if (Game.SoundEffects)
                                    this.Repeater.Play(0.8f, 0f, 0f);
                                this.ShotsFired++;
                                p.ProjectileID = this.PlayerID;
                                p.Alive = true;
                                p.Position = this.Position;
                                p.Rotation = this.TurretRotation;
                                // Shots travel along the turret angle at 20 px per frame.
                                p.Velocity = (new Vector2((float)Math.Cos(this.TurretRotation), (float)Math.Sin(this.TurretRotation))) * 20;
                                this.UndelayedProjectileTimer = 0f;
                                break;
                            }
                        }

                        break;

                    default:
                        break;
                }
        }

        /// <summary>
        /// This method fires all the delayed wepaon shot
        /// </summary>
        public void FireDelayedProjectile()
        {
            // Called at most once per second from Update; ShotGun, Bubbler and MineLauncher fire
            // through it.
            switch (this.CurrentWeapon)
            {
                case Weapon.ShotGun:

                    // The sign flips before each pellet, so offsets alternate sides and widen: 0,
                    // +0.03, −0.06, +0.09, −0.12, +0.15 radians for pellets 0 to 5.
                    float shotgunrot = 0.03f;

                    for (int i = 0; i < 6; i++)
                    {
                        // Each pellet takes the first dead Shot and plays the sound once; with
                        // fewer free Shots, fewer pellets fire.
                        foreach (Projectile p in this.Shots)
                        {
                            if (!p.Alive)
                            {
                                if (Game.SoundEffects)
                                    this.ShotGun.Play(0.4f, 0f, 0f);
                                this.ShotsFired++;
                                p.ProjectileID = this.PlayerID;
                                p.Alive = true;
                                p.Position = this.Position;
                                shotgunrot *= -1f;
                                p.Velocity = (new Vector2((float)Math.Cos(this.TurretRotation + (i * shotgunrot)), (float)Math.Sin(this.TurretRotation + (i * shotgunrot)))) * 20;
                                p.Rotation = this.TurretRotation + (i * shotgunrot);
                                break;
                            }
                        }
                    }
                    break;

                case Weapon.Bubbler:

                    foreach (Projectile p in this.Bubbles)
                    {
                        if (!p.Alive)
                        {
                            if (Game.SoundEffects)
                                this.Bubbler.Play();
                            this.ShotsFired++;
                            p.ProjectileID = this.PlayerID;
                            p.Alive = true;
                            p.Position = this.Position;
                            // Bubbles travel at 15 px per frame and get no rotation, matching the
                            // unrotated draw.
                            p.Velocity = (new Vector2((float)Math.Cos(this.TurretRotation), (float)Math.Sin(this.TurretRotation))) * 15;
                            break;
                        }
                    }

                    break;

                case Weapon.MineLauncher:

                    // Fire the mines
                    foreach (Projectile p in this.Mines)
                    {
                        if (!p.Alive)
                        {
                            if (Game.SoundEffects)
                                this.Mine.Play();
                            this.ShotsFired++;
                            p.ProjectileID = this.PlayerID;
                            p.Alive = true;
                            p.Position = this.Position;
                            p.Rotation = this.TurretRotation;
                            // Mines start slow, at 5 px per frame, and Timer 5 starts the
                            // countdown Update uses to raise SelfDestruct.
                            p.Velocity = (new Vector2((float)Math.Cos(this.TurretRotation), (float)Math.Sin(this.TurretRotation))) * 5;
                            p.Timer = 5f;
                            break;
                        }
                    }

                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Fires the projectiles
        /// </summary>
        public void FireProjectile()
        {
            // Rapid-fire weapons, called at most every 0.2 s; each case launches one projectile
            // from the first dead pool entry, or none if the pool is full.
            switch (this.CurrentWeapon)
            {
                case Weapon.MachineGun:

                    // Fire the bullets
                    foreach (Projectile p in this.Bullets)
                    {

                        if (!p.Alive)
                        {
                            if (Game.SoundEffects)
                                this.MachineGun.Play(0.3f, 0f, 0f);
                            this.ShotsFired++;
                            p.ProjectileID = this.PlayerID;
                            p.Alive = true;
                            p.Position = this.Position;
                            p.Rotation = this.TurretRotation;
                            // Launch speeds in px per frame: machine gun 25, laser 22.5, rocket
                            // 15, dominator 10.
                            p.Velocity = (new Vector2((float)Math.Cos(this.TurretRotation), (float)Math.Sin(this.TurretRotation))) * 25;
                            break;
                        }
                    }

                    break;

                case Weapon.Laser:

                    // Fire the lasers
                    foreach (Projectile p in this.Lasers)
                    {
                        if (!p.Alive)
                        {
                            if (Game.SoundEffects)
                                this.Laser.Play(0.6f, 0f, 0f);
                            this.ShotsFired++;
                            p.ProjectileID = this.PlayerID;
                            p.Alive = true;
                            p.Position = this.Position;
                            p.Rotation = this.TurretRotation;
                            p.Velocity = (new Vector2((float)Math.Cos(this.TurretRotation), (float)Math.Sin(this.TurretRotation))) * 22.5f;
                            break;
                        }
                    }

                    break;

                case Weapon.RocketLauncher:

                    // Fire the rocket
                    foreach (Projectile p in this.Rockets)
                    {
                        if (!p.Alive)
                        {
                            if (Game.SoundEffects)
                                this.Rocket.Play();
                            this.ShotsFired++;
                            p.ProjectileID = this.PlayerID;
                            p.Alive = true;
                            p.Position = this.Position;
                            p.Rotation = this.TurretRotation;
                            p.Velocity = (new Vector2((float)Math.Cos(this.TurretRotation), (float)Math.Sin(this.TurretRotation))) * 15;
                            break;
                        }
                    }

                    break;

                case Weapon.Dominator:

                    // Fire the dominator
                    foreach (Projectile p in this.Dominator)
                    {
                        // With a one-entry pool a new dominator can fire only after the previous
                        // one has split or left play.
                        if (!p.Alive)
                        {
                            if (Game.SoundEffects)
                                this.dominator.Play();
                            this.ShotsFired++;
                            p.ProjectileID = this.PlayerID;
                            p.Alive = true;
                            p.Position = this.Position;
                            p.Rotation = this.TurretRotation;
                            p.Velocity = (new Vector2((float)Math.Cos(this.TurretRotation), (float)Math.Sin(this.TurretRotation))) * 10;
                            // Three seconds until it splits; Update starts slowing it at 1.5 s
                            // left.
                            p.Timer = 3f;
                            break;
                        }
                    }

                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Draws this object
        /// </summary>
        /// <param name="gameTime">gameTime from game</param>
        /// <param name="spriteBatch">Sprite Batch</param>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Shield spin advances per Draw call, so its speed follows the draw rate, not game
            // time.
            this.SheildRotation += 0.6f;

            // The trail uses its own immediate-mode batch, begun and ended before the main batch,
            // so it lies under everything else this method draws.
            if (this.Speeding && this.Alive)
            {
                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
                for (int i = 1; i < Positions.Count; i++)
                {
                    // Entry 0 is skipped; older points (lower index) are fainter and smaller: i =
                    // 1 gives alpha factor 0.135 and scale 0.21, i = 39 gives 0.515 and 0.59.
                    spriteBatch.Draw(this.trail[i].sprite, Positions[i], null, Color * (0.125f + i * 0.01f), 0, trail[i].center, (0.2f + (i * 0.01f)), SpriteEffects.None, 1);
                }
                spriteBatch.End();
            }

            // One default batch holds everything else and is ended at the bottom of the method.
            spriteBatch.Begin();

            if (GameplayScreen.gameType == GameplayScreen.GameType.Collector)
            {
                if (this.PlayerBase.Alive)
                {
                    spriteBatch.Draw(this.PlayerBase.Texture, this.PlayerBase.Position, this.Color);
                    // The arm countdown is drawn as a whole number, placed by offsets from the
                    // base centre that depend on the text's measured size.
                    if (this.PlayerBase.BombArmed)
                        spriteBatch.DrawString(Font, ((int)PlayerBase.ArmedCountdown).ToString(), new Vector2(PlayerBase.Position.X + PlayerBase.Center.X - Font.MeasureString(((int)PlayerBase.ArmedCountdown).ToString()).X / 1.4f, PlayerBase.Position.Y + PlayerBase.Center.Y - Font.MeasureString(((int)PlayerBase.ArmedCountdown).ToString()).Y / 1.6f), Color.White);
                }
            }

            // Projectiles are drawn before the ship so the ship sits on top of them.
            foreach (Projectile p in this.Bullets)
            {
                if (p.Alive)
                {
                    spriteBatch.Draw(p.Texture, p.Position, null, Color.White, p.Rotation, p.Center, 1, SpriteEffects.None, 0);
                }
            }

            foreach (Projectile p in this.Lasers)
            {
                if (p.Alive)
                {
                    spriteBatch.Draw(p.Texture, p.Position, null, Color.White, p.Rotation, p.Center, 1, SpriteEffects.None, 0);   
                }
            }

            foreach (Projectile p in this.ExWife)
            {
                if (p.Alive)
                {
                    spriteBatch.Draw(p.Texture, p.Position, null, Color.White, p.Rotation, p.Center, 1, SpriteEffects.None, 0);                    
                }
            }

            foreach (Projectile p in this.Rockets)
            {
                if (p.Alive)
                {
                    spriteBatch.Draw(p.Texture, p.Position, null, Color.White, p.Rotation, p.Center, 1, SpriteEffects.None, 0);
                }
            }
            
            foreach (Projectile p in this.Mines)
            {
                if (p.Alive)
                {
                    // Mines are drawn stretched into their Bounds rectangle rather than at their
                    // position.
                    spriteBatch.Draw(p.Texture, p.Bounds, null, Color.White, p.Rotation, p.Center, SpriteEffects.None, 0);
                }
            }

            foreach (Projectile p in this.Shots)
            {
                if (p.Alive)
                {
                    spriteBatch.Draw(p.Texture, p.Position, null, Color.White, p.Rotation, p.Center, 1, SpriteEffects.None, 0);
                }
            }

            foreach (Projectile p in this.Bubbles)
            {
                if (p.Alive)
                {
                    // Bubbles are drawn twice: at their position, then tinted red into their
                    // Bounds rectangle.
                    spriteBatch.Draw(p.Texture, p.Position, null, Color.White, 0, p.Center, 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(p.Texture, p.Bounds, Color.Red);
                }
            }
          
            foreach (Projectile p in this.Dominator)
            {
                if (p.Alive)
                {
                    spriteBatch.Draw(p.Texture, p.Position, null, Color.White, p.Rotation, p.Center, 1, SpriteEffects.None, 0);
                }
            }

            foreach (Projectile p in this.SubDominators)
            {                
                if (p.Alive)
                {
                    spriteBatch.Draw(p.Texture, p.Position, null, Color.White, p.Rotation, p.Center, 1, SpriteEffects.None, 0);
                    
                }
            }

            // Filled from the active power-up for the HUD line; Update keeps at most one flag set,
            // so at most one label applies.
            string Powerup = string.Empty;
            if (this.Alive)
            {
                // Retro mode tints the single ship sprite with the player colour; otherwise white
                // ship and turret sprites get player-coloured layers on top, all using the ship
                // Center as origin.
                if (Game.RetroMode)
                {
                    spriteBatch.Draw(this.ShipTexture, this.Position, null, Color, this.ShipRotation, this.Center, 1, SpriteEffects.None, 0);
                }
                else
                {
                    spriteBatch.Draw(this.ShipTexture, this.Position, null, Color.White, this.ShipRotation, this.Center, 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(this.ShipColorTexture, this.Position, null, Color, this.ShipRotation, this.Center, 1, SpriteEffects.None, 0);

                    spriteBatch.Draw(this.TurretTexture, this.Position, null, Color.White, this.TurretRotation, this.Center, 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(this.TurretColorTexture, this.Position, null, Color, this.TurretRotation, this.Center, 1, SpriteEffects.None, 0);
                }

                // Shield opacity follows Shields, so a drained shield fades out and returns as it
                // regenerates.
                if (this.Shields > 0)
                {
                    spriteBatch.Draw(
                        this.Shield,
                        this.Position,
                        null,
                        Color.White * this.Shields,
                        this.SheildRotation,
                        new Vector2(this.Shield.Width / 2, this.Shield.Height / 2),
                        1,
                        SpriteEffects.None,
                        0);
                }

                if (this.Bubbled)
                {
                    spriteBatch.Draw(
                        this.Bubble,
                        this.Position,
                        null,
                        Color.White,
                        0f,
                        this.Center,
                        1f,
                        SpriteEffects.None,
                        0);
                }

                if (this.Invincible)
                {
                    spriteBatch.Draw(this.invincible, this.Position, null, Color.White, 0f, new Vector2(invincible.Width / 2, invincible.Height / 2), 1f, SpriteEffects.None, 0);
                    // The label shows whole seconds left, e.g. 4.7 s shows as 4.
                    Powerup = "Invincibility " + ((int)PowerUpTimer).ToString();
                }

                if (this.Destroyer)
                {
                    DestroyerRotation -= 0.05f;
                    spriteBatch.Draw(this.destroyer, this.Position, null, Color.White, DestroyerRotation, new Vector2(destroyer.Width / 2, destroyer.Height / 2), 1f, SpriteEffects.None, 0);
                    Powerup = "Destroyer " + ((int)PowerUpTimer).ToString();
                }

                if (this.Speeding)
                {
                    Powerup = "2 x Speed " + ((int)PowerUpTimer).ToString();
                }
                Vector2 IndicatorOffset = Vector2.Zero;
                SpriteEffects ind = SpriteEffects.None;
                Color IndicatorColor = new Color(175, 200, 255);

                string LivesLeftString = Lives.ToString() + " Lives Left";

                // Near the top (Y under 200) the indicator goes 75 px below the ship and is
                // flipped vertically to keep pointing at it; otherwise it sits 75 px above.
                if (this.Position.Y < 200)
                {
                    IndicatorOffset = new Vector2(0f, 75f);
                    ind = SpriteEffects.FlipVertically;
                }
                else
                {
                    IndicatorOffset = new Vector2(0f, -75f);
                    ind = SpriteEffects.None;
                }

                // Draw the indicators
                if (GameplayScreen.gameType == GameplayScreen.GameType.ArtifactHunter)
                {
                    // ArtifactHunter shows the number of held artifacts centred in the indicator,
                    // only while at least one is held.
                    if (Artifacts.Count > 0)
                    {
                        spriteBatch.Draw(
                        this.Indicator,
                        this.Position + IndicatorOffset,
                        null,
                        IndicatorColor,
                        0f,
                        new Vector2(Indicator.Width / 2, Indicator.Height / 2),
                        1f,
                        ind,
                        0f);

                        spriteBatch.DrawString(
                            Font,
                            this.Artifacts.Count.ToString(),
                            this.Position + new Vector2(IndicatorOffset.X - Font.MeasureString(this.Artifacts.Count.ToString()).X / 2, IndicatorOffset.Y - Font.MeasureString(this.Artifacts.Count.ToString()).Y / 2),
                            Color.White);
                    }
                }

                // TheDiseased marks only infected players, layering the diseased icon over the
                // indicator.
                if (GameplayScreen.gameType == GameplayScreen.GameType.TheDiseased)
                {
                    if (this.Infected)
                    {
                        spriteBatch.Draw(
                        this.Indicator,
                        this.Position + IndicatorOffset,
                        null,
                        IndicatorColor,
                        0f,
                        new Vector2(Indicator.Width / 2, Indicator.Height / 2),
                        1f,
                        ind,
                        0f);

                        // The icon's origin is taken from Indicator's size, so icons of that size
                        // line up with the indicator.
                        spriteBatch.Draw(
                            this.Diseased,
                            this.Position + IndicatorOffset,
                            null,
                            Color.White,
                            0f,
                            new Vector2(Indicator.Width / 2, Indicator.Height / 2),
                            1f,
                            ind,
                            0f);
                    }
                }

                // King marks only the current king, with the same indicator-plus-icon layering.
                if (GameplayScreen.gameType == GameplayScreen.GameType.King)
                {
                    if (this.King)
                    {
                        spriteBatch.Draw(
                            this.Indicator,
                            this.Position + IndicatorOffset,
                            null,
                            IndicatorColor,
                            0f,
                            new Vector2(Indicator.Width / 2, Indicator.Height / 2),
                            1f,
                            ind,
                            0f);

                        spriteBatch.Draw(
                            this.king,
                            this.Position + IndicatorOffset,
                            null,
                            Color.White,
                            0f,
                            new Vector2(Indicator.Width / 2, Indicator.Height / 2),
                            1f,
                            ind,
                            0f);
                    }
                }

                // Collector marks a player carrying the bomb.
                if (GameplayScreen.gameType == GameplayScreen.GameType.Collector)
                {
                    if (this.HasBomb)
                    {
                        spriteBatch.Draw(
                            this.Indicator,
                            this.Position + IndicatorOffset,
                            null,
                            IndicatorColor,
                            0f,
                            new Vector2(Indicator.Width / 2, Indicator.Height / 2),
                            1f,
                            ind,
                            0f);

                        spriteBatch.Draw(
                            this.Bomb,
                            this.Position + IndicatorOffset,
                            null,
                            Color.White,
                            0f,
                            new Vector2(Indicator.Width / 2, Indicator.Height / 2),
                            1f,
                            ind,
                            0f);
                    }
                }

                // Numbers shows every living player's value, not only a selected one.
                if (GameplayScreen.gameType == GameplayScreen.GameType.Numbers)
                {
                    // Value is truncated for display, e.g. 7.9 shows as 7.
                    int val = (int)this.Value;
                    spriteBatch.Draw(
                            this.Indicator,
                            this.Position + IndicatorOffset,
                            null,
                            IndicatorColor,
                            0f,
                            new Vector2(Indicator.Width / 2, Indicator.Height / 2),
                            1f,
                            ind,
                            0f);

                    spriteBatch.DrawString(
                    Font,
                    val.ToString(),
                    this.Position + new Vector2(-(Font.MeasureString(val.ToString()).X / 2), IndicatorOffset.Y - Font.MeasureString(val.ToString()).Y / 2),
                    Color.White);
                }

                if (this.RespawnIndicatorTimer > 0f)
                {
                    // Fades per Draw call: from 1 it takes about 286 calls to reach zero.
                    this.RespawnIndicatorTimer -= 0.0035f;
                    // These modes may draw their own indicator at the 75 px offset, so the banner
                    // moves out to 150 px.
                    if (GameplayScreen.gameType == GameplayScreen.GameType.TheDiseased || GameplayScreen.gameType == GameplayScreen.GameType.ArtifactHunter || GameplayScreen.gameType == GameplayScreen.GameType.Numbers)
                    {
                        IndicatorOffset *= 2;
                    }

                    spriteBatch.Draw(
                        this.Respawn,
                        this.Position + IndicatorOffset,
                        null,
                        this.Color * this.RespawnIndicatorTimer,
                        0f,
                        new Vector2(Respawn.Width / 2, Respawn.Height / 2),
                        1f,
                        ind,
                        0f);

                    spriteBatch.DrawString(
                        Font,
                        this.Name,
                        this.Position + IndicatorOffset + new Vector2(-(Font.MeasureString(this.Name).X / 2), -25),
                        Color.White * this.RespawnIndicatorTimer);
                    // The lives line is left out when lives are infinite.
                    if (!GameplayScreen.InfinteLives)
                        spriteBatch.DrawString(
                        Font,
                        LivesLeftString,
                        this.Position + IndicatorOffset + new Vector2(-(Font.MeasureString(LivesLeftString).X / 2), -5),
                        Color.White * this.RespawnIndicatorTimer);
                }
            }

            

            // Draw the HUD
            if (this.Number == (int)PlayerIndex.One)
            {
                // HUD corner follows Number: one top-left, two top-right, three bottom-left, four
                // bottom-right of the safe area; right and bottom positions subtract the HUD
                // texture size.
                this.HudPosition = new Vector2(Game.SafeBounds.X, Game.SafeBounds.Y);
            }

            if (this.Number == (int)PlayerIndex.Two)
            {
                this.HudPosition = new Vector2(Game.SafeBounds.X + Game.SafeBounds.Width - HUD.Width, Game.SafeBounds.Y);
            }

            if (this.Number == (int)PlayerIndex.Three)
            {
                this.HudPosition = new Vector2(Game.SafeBounds.X, Game.SafeBounds.Y + Game.SafeBounds.Height - HUD.Height);
            }

            if (this.Number == (int)PlayerIndex.Four)
            {
                this.HudPosition = new Vector2(Game.SafeBounds.X + Game.SafeBounds.Width - HUD.Width, Game.SafeBounds.Y + Game.SafeBounds.Height - HUD.Height);
            }

            // The HUD is drawn whether or not the ship is alive, with the panel tinted in the
            // player colour.
            spriteBatch.Draw(this.HUD, this.HudPosition, Color);
            spriteBatch.DrawString(this.Font, this.Name, HudPosition + new Vector2(7, -2), Color.White);
            spriteBatch.DrawString(this.Font, "Score: " + (int)this.Score, HudPosition + new Vector2(35, 21), Color.White);
            spriteBatch.DrawString(this.Font, Powerup, HudPosition + new Vector2(20, 42), Color.White);
            if (GameplayScreen.InfinteLives)
            {
                // Life counts are right-aligned near x 188 to 189 of the panel by subtracting
                // their measured width.
                spriteBatch.DrawString(SpecialFont, "∞", HudPosition + new Vector2(189 - SpecialFont.MeasureString("∞").X, 40), Color.White);
            }
            else
            {
                spriteBatch.DrawString(Font, this.Lives.ToString(), HudPosition + new Vector2(188 - Font.MeasureString(this.Lives.ToString()).X, 38), Color.White);
            }
            // Ends the batch begun above; every path through the method reaches it.
            spriteBatch.End();
        }
    }
}
