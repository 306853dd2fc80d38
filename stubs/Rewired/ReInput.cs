// Stand-in for Rewired's ReInput (the Rewired plug-in can't be had here): gives the players, who read the bindings of the registered Rewired.InputManager.
using System.Collections.Generic;

namespace Rewired
{
	public static class ReInput
	{
		private static readonly Dictionary<int, Player> s_players = new Dictionary<int, Player>();
		private static readonly PlayerHelper s_playerHelper = new PlayerHelper();
		internal static InputManager s_manager;

		public static PlayerHelper players { get { return s_playerHelper; } }

		// Players belong to the input manager: a newly registered one starts them afresh, all categories enabled.
		internal static void Register(InputManager manager)
		{
			s_manager = manager;
			s_players.Clear();
		}

		internal static void Unregister(InputManager manager)
		{
			if (ReferenceEquals(s_manager, manager))
				s_manager = null;
		}

		public sealed class PlayerHelper
		{
			internal PlayerHelper()
			{
			}

			public Player GetPlayer(int playerId)
			{
				Player player;
				if (!s_players.TryGetValue(playerId, out player))
				{
					player = new Player();
					s_players.Add(playerId, player);
				}
				return player;
			}
		}
	}
}
