/*
 * Checks the part tables against Database: the order of the part types, that only rows marked
 * available are listed, and that a default vehicle's summed and normalized speed match its parts
 * and the statistics rows.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace AstralStunt.Tests
{
	public class PartDatabaseTests
	{
		[Fact]
		public void EveryPartTableLoadsAndTheDefaultVehicleIsNormalizedByTheStatistics()
		{
			Assert.Equal(new List<string> { "Frame", "Wheels", "Brakes", "Gear", "Suspension" }, Database.PartTypes);
			Assert.Equal(Google2u.Brakes.Instance.Rows.Count(r => r._Available), Database.PartLists("Brakes").Count);
			Assert.Equal(Google2u.Suspension.Instance.Rows.Count(r => r._Available), Database.PartLists("Suspension").Count);

			var vehicle = new VehicleParameter(0);
			Assert.True(vehicle.ConfigurationValid);
			float speed = 0f;
			for (int i = 0; i < Database.PartTypeCount; i++)
			{
				Assert.Equal(Database.PartLists(i).GetDefault.name, vehicle.GetPart(i));
				speed += Database.PartLists(i).GetByName(vehicle.GetPart(i)).locomotionParameter.speed;
			}
			Google2u.StatisticsRow max = Google2u.Statistics.Instance.GetRow("CUSTOM_MAX");
			Google2u.StatisticsRow min = Google2u.Statistics.Instance.GetRow("CUSTOM_MIN");
			Assert.Equal(speed, vehicle.LocomotionParam.speed, 4);
			// Normalized speed is (sum − CUSTOM_MIN) / CUSTOM_MAX. For example, a sum of 30, a
			// minimum of 10 and a maximum of 40 give 0.5.
			Assert.Equal((speed - min._Speed) / max._Speed, vehicle.NormalizedLocomotionParam.speed, 4);
		}
	}
}
