using UnityEngine;
using System.Collections.Generic;

namespace SaveGame
{
	public class VehicleSaver : BaseSave
	{
		/// <summary>
		/// All slots share this key, stored as slot:data; entries.
		/// </summary>
		private const string c_vehicleKey = "usr_vehicles";
		private bool m_initialized;
		private Dictionary<int, string> m_vehicles = new Dictionary<int, string> ();

		public VehicleSaver ()
		{
		}

		/// <summary>
		/// Reads PlayerPrefs once, on the first Save or Load.
		/// </summary>
		private void Initialize()
		{
			if(!m_initialized)
			{
				RestoreVehicles ();
				m_initialized = true;
			}
		}

		public void Save(VehicleParameter parameter)
		{
			Initialize();
			
			// car config -> String
			string data = Params2String (parameter);
			
			// save car name in map?
			if(m_vehicles.ContainsKey(parameter.vehicleSlot))
			{
				m_vehicles[parameter.vehicleSlot] = data;
			}
			else
			{
				m_vehicles.Add(parameter.vehicleSlot, data);
			}
			
			// car-hashmap to string and store to PlayerPrefs
			StoreVehicles();
		}
		
		public VehicleParameter Load(int slot)
		{
			Initialize();
			
			if(m_vehicles.ContainsKey(slot))
			{
				return CreateVehicleParameter(slot);
			}
			
			// null => no car present in that slot
			return default(VehicleParameter);
		}

		private void StoreVehicles ()
		{
			// convert hashmap to string
			string data = string.Empty;
			foreach(KeyValuePair<int, string> entry in m_vehicles)
			{
				data += entry.Key + ":" + entry.Value + ";";
			}
			
			// store to PlayerPrefs
			SaveData (c_vehicleKey, data);
		}

		private void RestoreVehicles()
		{	
			var data = LoadData (c_vehicleKey);
			
			// convert to hashmap
			string[] cars = data.Split (new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
			m_vehicles.Clear ();
			for (int i = 0; i < cars.Length; i++) 
			{
				// Splitting at most twice keeps later ':' in the data: "3:a=1:2" gives slot 3 and
				// "a=1:2".
				string[] j = cars[i].Split(new char[] { ':' }, 2); // should get me "i" and rest of the string
				// A non-numeric slot throws and stops the restore.
				int slot = int.Parse(j[0]);
				m_vehicles.Add(slot, j[1]);
			}
		}

		private VehicleParameter CreateVehicleParameter(int slot)
		{
			return CreateParameter<VehicleParameter>(m_vehicles[slot]);
		}
	}
}
