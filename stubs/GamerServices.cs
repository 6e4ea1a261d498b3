// Stand-in for Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in, presence and
// marketplace), which MonoGame does not have and no registry serves. It is a plain local
// stand-in, not the service: sign-in makes a local profile for each connected pad, and the
// marketplace always answers unpaid, so the game stays in trial.
using System.Collections;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The component the game registers; the stand-in has nothing to pump.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public static class Guide
    {
        /// <summary>
        /// The billing stand-in answers unpaid. Only a test sets this to false.
        /// </summary>
        public static bool IsTrialMode { get; set; } = true;

        /// <summary>
        /// The stand-in shows no overlay.
        /// </summary>
        public static bool IsVisible { get { return false; } }

        /// <summary>
        /// Signs a local profile in for every connected pad that has none.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
                if (Gamer.SignedInGamers[index] == null && GamePad.GetState(index).IsConnected)
                    Gamer.SignedInGamers.SignIn(new SignedInGamer("Player" + ((int)index + 1), index));
        }

        /// <summary>
        /// The marketplace answers unpaid: nothing is bought.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player) { }
    }

    public enum GamerPresenceMode { None, Playing }

    public class GamerPresence
    {
        public GamerPresenceMode PresenceMode { get; set; }
        public int PresenceValue { get; set; }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get { return true; } }
    }

    public abstract class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public string Gamertag { get; protected set; }
    }

    public class SignedInGamer : Gamer
    {
        internal SignedInGamer(string gamertag, PlayerIndex playerIndex)
        {
            Gamertag = gamertag;
            PlayerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex { get; private set; }
        public bool IsSignedInToLive { get { return true; } }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
        public GamerPresence Presence { get; } = new GamerPresence();
    }

    public class SignedInGamerCollection : IEnumerable<SignedInGamer>
    {
        private readonly SignedInGamer[] gamers = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex index] { get { return gamers[(int)index]; } }

        internal void SignIn(SignedInGamer gamer) { gamers[(int)gamer.PlayerIndex] = gamer; }

        public IEnumerator<SignedInGamer> GetEnumerator()
        {
            foreach (SignedInGamer gamer in gamers)
                if (gamer != null)
                    yield return gamer;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
