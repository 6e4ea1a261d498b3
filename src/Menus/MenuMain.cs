/*
 * Runs the main menu for a full or trial session, including the storage-device steps for loading
 * or starting a saved game. Choosing load or new game in the full version opens the device
 * selector if needed and records the request in myChoose. Later frames carry out that request once
 * the selector is no longer connecting: they load the level from the save, create a fresh save, or
 * ask before overwriting one. AreYouSureToDeleteSave turns the list into a No/Yes prompt. Load
 * rebuilds the entry texts from these flags. Each exit sets active and visible to false and
 * activates another menu by MENUTYPES index.
 */
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Helpers;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;

namespace Robot_Platformer.Menus
{
    class MenuMain : MenuAbstract
    {
        /// <summary>
        /// True while the overwrite prompt is shown; choose then reads entries as No (0) and Yes
        /// (1).
        /// </summary>
        bool AreYouSureToDeleteSave;
        /// <summary>
        /// Set when a load found no save file; Load then adds a note to the first entry.
        /// </summary>
        bool TherIsNoSaveGame;
        /// <summary>
        /// Pending storage action: -1 none, 0 start a new save, 1 load the save. Note that menu
        /// entry 0 sets 1 and menu entry 1 sets 0.
        /// </summary>
        int myChoose = -1;

        /// <summary>
        /// Index of the trial entry, 0 or 1, that needs the sign-in note, or -1 for none.
        /// </summary>
        int trialText = -1;
        
        public MenuMain()
            : base(MENUTYPES.MAIN)
        {
            AreYouSureToDeleteSave = false;
            TherIsNoSaveGame = false;
        }

        public override void Load(GraphicsDeviceManager graphics, ref InputManager im)
        {
            // The prompt text overrides the other lists, so both flags can stay set without mixing
            // the texts.
            if (AreYouSureToDeleteSave)
                menusText = new string[] { "No", "Yes - overwrite the saved game" };
            else if (Guide.IsTrialMode)
            {
                menusText = new string[] { "Full version", "New game", "Options", "Back", "Quit" };
                // Example: trialText 1 gives the entry "New game - Sign in first".
                if (trialText == 0 || trialText == 1)
                    menusText[trialText] += " - Sign in first";
            }
            else
            {
                menusText = new string[] { "Load game", "New game", "Options", "Back", "Quit" };
                // Once set, nothing in this file clears the flag, so the note stays on later
                // builds of the text.
                if (TherIsNoSaveGame)
                    menusText[0] += " - There is no saved game";
            }
        }

        public override void Update(ref MenuAbstract[] menus, ref InputManager im, GraphicsDeviceManager graphics, ContentManager content)
        {
            if (active)
            {
                MakeMenu(graphics, ref im);

                if (visible)
                {
                    #region Trial Text

                    // The pending action is only carried out outside trial mode; while it is
                    // pending, menu input is not read.
                    if (myChoose != -1 && !Guide.IsTrialMode)
                    {
                        switch (myChoose)
                        {
                            case 0:
                                // Waits while the device selector is still connecting; myChoose
                                // stays set so the check repeats on later frames.
                                if (BeginShowStorageDeviceSelectorActive != storageDeviceState.IS_CONNECTING)
                                {
                                    // If no device was picked or it has disconnected, the request
                                    // is simply dropped further down.
                                    if (_dev != null && _dev.IsConnected)
                                    {
                                        // A new game with no existing save writes a level 0 save
                                        // right away: Initialize resets the level and
                                        // GV.pictureCollName to 0, and SaveGame writes the level
                                        // to "<gamertag>.sav".
                                        if (!SampleGameSave.IsThereASaveGame(_dev, gamer.Gamertag))
                                        {
                                            DrawLoadsingText();
                                            SampleGameSave sampleGameSave = new SampleGameSave();

                                            sampleGameSave.Initialize();

                                            sampleGameSave.SaveGame(_dev, gamer.Gamertag);

                                            active = false;
                                            visible = false;
                                            menus[(int)MENUTYPES.NROFPLAYERS].Active = true;
                                            AreYouSureToDeleteSave = false;
                                        }
                                        else
                                        {
                                            // Jumps to "No" in the prompt, so the default answer
                                            // keeps the existing save.
                                            currentSelected = 0;
                                            AreYouSureToDeleteSave = true;
                                        }
                                    }
                                    // Cleared once the selector has finished, whether or not a
                                    // device was available.
                                    myChoose = -1;
                                }
                                break;
                            case 1:
                                if (BeginShowStorageDeviceSelectorActive != storageDeviceState.IS_CONNECTING)
                                {
                                    if (_dev != null && _dev.IsConnected)
                                    {
                                        if (SampleGameSave.IsThereASaveGame(_dev, gamer.Gamertag))
                                        {
                                            DrawLoadsingText();
                                            SampleGameSave sampleGameSave = new SampleGameSave();

                                            // Replaces the new instance; LoadGame reads each line
                                            // of the save file, and the last one sets the level.
                                            sampleGameSave = SampleGameSave.LoadGame(_dev, gamer.Gamertag);

                                            GV.pictureCollName = sampleGameSave.Level;
                                            active = false;
                                            visible = false;
                                            menus[(int)MENUTYPES.NROFPLAYERS].Active = true;
                                        }
                                        else
                                        {
                                            // Dropping the device means the next load attempt
                                            // opens the selector again.
                                            TherIsNoSaveGame = true;
                                            _dev = null;
                                        }
                                    }
                                    myChoose = -1;
                                }
                                break;
                        }
                    }
                        #endregion
                    else
                    {
                        // No input is read while a request is waiting for the selector.
                        if (myChoose == -1)
                        {
                            #region Controls
                            if (im.UpPressed())
                            {
                                if (currentSelected != 0)
                                {
                                    currentSelected--;
                                }
                            }

                            if (im.DownPressed())
                            {
                                if (currentSelected != menusText.Length - 1)
                                {
                                    currentSelected++;
                                }
                            }

                            if (im.BackPressed())
                            {
                                SoundControl.AddSound(soundType.SMALL_EXPLOSION);

                                // With the prompt open, back only closes the prompt and stays in
                                // this menu.
                                if (AreYouSureToDeleteSave)
                                    AreYouSureToDeleteSave = false;
                                else
                                {
                                    active = false;
                                    visible = false;
                                    menus[(int)MENUTYPES.START].Active = true;
                                }
                            }

                            // Choose is ignored while the device selector is connecting.
                            if (im.ChoosePressed() && BeginShowStorageDeviceSelectorActive != storageDeviceState.IS_CONNECTING)
                            {
                                SoundControl.AddSound(soundType.SMALL_EXPLOSION);

                                // The slot is null when that controller has no signed-in profile;
                                // each branch below checks for this before using the gamer.
                                gamer = Gamer.SignedInGamers[im.mainPlayer];

                                // Entries 0 and 1 differ by mode: full version or new game in
                                // trial mode, load or new game otherwise. Entries 2 to 4 act the
                                // same in both.
                                if (Guide.IsTrialMode)
                                {
                                    #region Menu chosen
                                    switch (currentSelected)
                                    {
                                        case 0:
                                            // The marketplace opens only for a Live-signed-in
                                            // profile allowed to buy content; otherwise the
                                            // sign-in guide appears and the entry gets its note.
                                            if (gamer != null && gamer.IsSignedInToLive && gamer.Privileges.AllowPurchaseContent)
                                            {
                                                if (!Guide.IsVisible && BeginShowStorageDeviceSelectorActive != storageDeviceState.IS_CONNECTING)
                                                    Guide.ShowMarketplace(im.mainPlayer);     // show the full version
                                            }
                                            else
                                            {
                                                // Tells Load to add the note to entry 0.
                                                trialText = 0;
                                                if (!Guide.IsVisible && BeginShowStorageDeviceSelectorActive != storageDeviceState.IS_CONNECTING)
                                                    Guide.ShowSignIn(1, false);
                                            }
                                                break;
                                        case 1:      // New game
                                                if (gamer != null && gamer.IsSignedInToLive)
                                                {
                                                    // A trial new game skips storage: it clears the
                                                    // device and starts at level 0 without writing a
                                                    // save.
                                                    _dev = null;
                                                                            
                                                    GV.pictureCollName = 0;
                                                    active = false;
                                                    visible = false;
                                                    menus[(int)MENUTYPES.NROFPLAYERS].Active = true;
                                                }
                                                else
                                                {
                                                    trialText = 1;
                                                    if (!Guide.IsVisible && BeginShowStorageDeviceSelectorActive != storageDeviceState.IS_CONNECTING)
                                                        Guide.ShowSignIn(1, false);
                                                }
                                                break;
                                        case 2:                                                     //Options
                                                active = false;
                                                visible = false;
                                                menus[(int)MENUTYPES.OPTION].Active = true;
                                                break;
                                        case 3:                                                     //Back
                                                active = false;
                                                visible = false;
                                                menus[(int)MENUTYPES.START].Active = true;
                                                break;
                                        case 4:                                                     //Quit
                                                active = false;
                                                visible = false;
                                                menus[(int)MENUTYPES.EXIT].Active = true;
                                                break;
                                    }
                                    #endregion
                                }
                                else
                                {
                                    // Answers the overwrite prompt raised by a pending new game
                                    // that found an existing save.
                                    if (AreYouSureToDeleteSave) // just want a conformation
                                    {
                                        switch (currentSelected)
                                        {
                                            case 0:     // No
                                                AreYouSureToDeleteSave = false;

                                                // After the prompt closes, this index points at "New
                                                // game" in the normal list.
                                                currentSelected = 1;
                                                break;
                                            case 1:     // Yes
                                                // With no gamer, choosing Yes does nothing and the
                                                // prompt stays open.
                                                if (gamer == null)
                                                    break;
                                                DrawLoadsingText();
                                                SampleGameSave sampleGameSave = new SampleGameSave();

                                                sampleGameSave.Initialize();

                                                // Relies on _dev still being set from the check that
                                                // raised the prompt; writing level 0 replaces the old
                                                // progress.
                                                sampleGameSave.SaveGame(_dev, gamer.Gamertag);

                                                AreYouSureToDeleteSave = false;

                                                active = false;
                                                visible = false;
                                                GV.pictureCollName = 0;
                                                menus[(int)MENUTYPES.NROFPLAYERS].Active = true;
                                                break;
                                        }
                                    }
                                    else
                                    {

                                        #region Menu chosen
                                        switch (currentSelected)
                                        {
                                            case 0:                                                     // Load last saved game

                                                if (gamer != null)
                                                {
                                                    // The selector opens only when there is no connected
                                                    // device; with a connected device, the request runs
                                                    // on the next frame.
                                                    if (_dev == null || !_dev.IsConnected)
                                                    {
                                                        if (!Guide.IsVisible && BeginShowStorageDeviceSelectorActive != storageDeviceState.IS_CONNECTING)
                                                        {
                                                            StorageDevice.BeginShowSelector(StorageDeviceSelectorCallback, null);
                                                            BeginShowStorageDeviceSelectorActive = storageDeviceState.IS_CONNECTING;
                                                        }
                                                    }
                                                    // Set even when the selector could not open because
                                                    // the guide was showing, so the request waits until
                                                    // a device appears or the next check drops it.
                                                    myChoose = 1;
                                                }
                                                else {
                                                    if (!Guide.IsVisible && BeginShowStorageDeviceSelectorActive != storageDeviceState.IS_CONNECTING)
                                                        Guide.ShowSignIn(1, false) ;
                                                }
                                                break;
                                            case 1:      //New game
                                                if (gamer != null)
                                            {
                                                if (_dev == null || !_dev.IsConnected)
                                                {
                                                    if (!Guide.IsVisible && BeginShowStorageDeviceSelectorActive != storageDeviceState.IS_CONNECTING)
                                                    {
                                                        StorageDevice.BeginShowSelector(StorageDeviceSelectorCallback, null);
                                                        BeginShowStorageDeviceSelectorActive = storageDeviceState.IS_CONNECTING;
                                                    }
                                                }

                                                // The new-game request is checked against existing
                                                // saves before anything is written.
                                                myChoose = 0;
                                            }
                                            else {
                                                if (!Guide.IsVisible && BeginShowStorageDeviceSelectorActive != storageDeviceState.IS_CONNECTING)
                                                    Guide.ShowSignIn(1, false);
                                            }
                                                break;
                                            case 2:                                                     //Options
                                                active = false;
                                                visible = false;
                                                menus[(int)MENUTYPES.OPTION].Active = true;
                                                break;
                                            case 3:                                                     //Back
                                                active = false;
                                                visible = false;
                                                menus[(int)MENUTYPES.START].Active = true;
                                                break;
                                            case 4:                                                     //Quit
                                                active = false;
                                                visible = false;
                                                menus[(int)MENUTYPES.EXIT].Active = true;
                                                break;
                                        }
                                        #endregion
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                }
                else
                {
                    // Makes the menu visible once before any input is read.
                    goActiveAndVisual();
                }
            }
        }

        public override void Draw(GraphicsDeviceManager graphics, SpriteBatch spriteBatch)
        {
            if (active)
            {
                // Clears to white and draws only while active, like the exit menu.
                graphics.GraphicsDevice.Clear(Color.White);
                TextWriter.DrawText(spriteBatch);
                Draw(spriteBatch, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
            }
        }
    }
}
