/*
 * Lists eight game types. Picking one either starts a GameplayScreen through LoadingScreen and
 * records the choice in the static GameplayScreen.gameType, or, for entries flagged as trial types
 * while in trial mode, opens a message box instead. Draw passes the selected entry's index to the
 * shared GameTypeDescriptionManager, so that index follows the order of MenuEntries.Add, not the
 * order of creation.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Orbital_Arena
{
    class GameSelectionScreen : MenuScreen
    {
        ContentManager Content;
        SpriteBatch spriteBatch;
        GameTypeDescriptionManager Manager;

        public GameSelectionScreen() : base() 
        {
            // The true argument marks an entry as locked in trial mode. MenuEntry draws such
            // entries in slate gray, and their handlers below check Guide.IsTrialMode. Display
            // names differ from the handler and enum names: Star Hunter maps to ArtifactHunter,
            // Weapon Riot to Mayhem, Numb3rs to Numbers and Defender to Collector.
            MenuEntry DeathMatchEntry = new MenuEntry("Death Match", true);
            MenuEntry TheDiseasedEntry = new MenuEntry("The Diseased", true);
            MenuEntry ArtifactHunterEntry = new MenuEntry("Star Hunter");
            MenuEntry MayhemEntry = new MenuEntry("Weapon Riot");
            MenuEntry SurvivorEntry = new MenuEntry("Survivor", true);
            MenuEntry NumbersEntry = new MenuEntry("Numb3rs");
            MenuEntry KingEntry = new MenuEntry("The King", true);
            MenuEntry CollectorEntry = new MenuEntry("Defender", true);
            
            ArtifactHunterEntry.Selected += ArtifactHunterEntrySelected;
            DeathMatchEntry.Selected += DeathMatchEntrySelected;
            TheDiseasedEntry.Selected += TheDiseasedEntrySelected;
            MayhemEntry.Selected += MayhemEntrySelected;
            SurvivorEntry.Selected += SurvivorEntrySelected;
            NumbersEntry.Selected += NumbersEntrySelected;
            KingEntry.Selected += KingEntrySelected;
            CollectorEntry.Selected += CollectorEntrySelected;

            // Star Hunter is added first, so it is index 0 even though Death Match was created
            // first.
            MenuEntries.Add(ArtifactHunterEntry);
			MenuEntries.Add(DeathMatchEntry);
            MenuEntries.Add(TheDiseasedEntry);
			MenuEntries.Add(MayhemEntry);
            MenuEntries.Add(SurvivorEntry);
            MenuEntries.Add(NumbersEntry);
            MenuEntries.Add(KingEntry);
            MenuEntries.Add(CollectorEntry);
        }

        public override void LoadContent()
        {
            if (Content == null)
            {
                Content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            spriteBatch = ScreenManager.SpriteBatch;
            // The description manager comes from ScreenManager, so nothing is loaded through this
            // screen's own content manager.
            Manager = ScreenManager.Manager;
         }

        void ArtifactHunterEntrySelected(object sender, PlayerIndexEventArgs e)
		{
    	    LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                new GameplayScreen());

            // The GameplayScreen is constructed as an argument before this assignment runs. Its
            // constructor therefore still sees the previously chosen type, and only code that
            // reads gameType later sees this one.
            GameplayScreen.gameType = GameplayScreen.GameType.ArtifactHunter;
        }

        void DeathMatchEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // In trial mode, a locked type never starts and gameType stays unchanged.
            if (Guide.IsTrialMode)
            {
                // The message box is pushed over this screen, so the player returns to the same
                // selection after dismissing it.
                ScreenManager.AddScreen(new MessageBoxScreen("Please Unlock Full Game to Enjoy This GameType", false), Game.ControllingPlayer);
            }
            else
            {
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                    new GameplayScreen());

                GameplayScreen.gameType = GameplayScreen.GameType.DeathMatch;
            }
        }

        void TheDiseasedEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (Guide.IsTrialMode)
            {
                ScreenManager.AddScreen(new MessageBoxScreen("Please Unlock Full Game to Enjoy This GameType", false), Game.ControllingPlayer);
            }
            else
            {
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                    new GameplayScreen());

                GameplayScreen.gameType = GameplayScreen.GameType.TheDiseased;
            }
        }

        void MayhemEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                new GameplayScreen());

            GameplayScreen.gameType = GameplayScreen.GameType.Mayhem;
        }

        void SurvivorEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (Guide.IsTrialMode)
            {
                ScreenManager.AddScreen(new MessageBoxScreen("Please Unlock Full Game to Enjoy This GameType", false), Game.ControllingPlayer);
            }
            else
            {
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                    new GameplayScreen());

                GameplayScreen.gameType = GameplayScreen.GameType.Survivor;
            }
        }

        void NumbersEntrySelected(object sender, PlayerIndexEventArgs e)
        {        
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                new GameplayScreen());

            GameplayScreen.gameType = GameplayScreen.GameType.Numbers;
        }

        void KingEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (Guide.IsTrialMode)
            {
                ScreenManager.AddScreen(new MessageBoxScreen("Please Unlock Full Game to Enjoy This GameType", false), Game.ControllingPlayer);
            }
            else
            {
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                    new GameplayScreen());

                GameplayScreen.gameType = GameplayScreen.GameType.King;
            }
        }

        void CollectorEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (Guide.IsTrialMode)
            {
                ScreenManager.AddScreen(new MessageBoxScreen("Please Unlock Full Game to Enjoy This GameType", false), Game.ControllingPlayer);
            }
            else
            {
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                    new GameplayScreen());

                GameplayScreen.gameType = GameplayScreen.GameType.Collector;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin();
            // The selected index picks which description to show, and TransitionAlpha fades it
            // along with the screen.
            Manager.Draw(spriteBatch, selectedEntry, TransitionAlpha);
            spriteBatch.End();

            // The base menu is drawn after the description, so the entries appear on top of it.
            base.Draw(gameTime);
        }
    }
}
