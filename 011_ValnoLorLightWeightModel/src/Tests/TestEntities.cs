/*
 * Tests two behaviours of the light-weight entities with NUnit. The first copies a server
 * participant entity through the base-type copy constructor and checks that the result is a plain
 * ParticipantEntityLight whose ID differs from the source. The second fills a server odds entity,
 * round-trips it through Newtonsoft JSON and compares every listed field of the two objects.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using NUnit.Framework;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.LightWeightModel.Tests
{
	[TestFixture]
	public class TestEntities
	{
		[SetUp]
		public void SetUp()
		{
		}

		[Test]
		public void TestParticipantEntityConversion()
		{
			ServerParticipantEntityLight original = new ServerParticipantEntityLight()
			{
				AliasID = 249,
				MasterID = 1,
				Name = "Man Utd",
				MasterName = "Manchester United",
				Outcome = OutcomeEnum.Open.ToString()
			};

			// The cast only selects the base-typed copy constructor, so the result is a new object
			// built from the server entity's values.
			ParticipantEntityLight regularParticipantEntityLight = new ParticipantEntityLight((ParticipantEntityLight)original);
			// This is a plain reference upcast, so originalAsRegular is the same object as
			// original and the next two asserts check one ID through both static types.
			ParticipantEntityLight originalAsRegular = original;

			Assert.AreNotEqual(original.ID, regularParticipantEntityLight.ID);
			Assert.AreNotEqual(originalAsRegular.ID, regularParticipantEntityLight.ID);

			// This checks the exact type: the copy must not keep the derived server type, which
			// the is-test below confirms.
			Assert.AreEqual(typeof(ParticipantEntityLight), regularParticipantEntityLight.GetType());
			Assert.IsFalse(regularParticipantEntityLight is ServerParticipantEntityLight);
		}

		[Test]
		public void TestServerOddsEntitySerialization()
		{
			ServerOddsEntityLight serverOddsEntityLight = new ServerOddsEntityLight()
			{
				Bookmaker = BookmakerEnum.Bet365.ToString(),
				Back = true,
				OddsID = "1234",
				Odds = 123.45M,
				OddsInfo = "some info",
				Limit1 = -1,
				Limit1Original = "-1",
				OddsType = "Threeway",
				LastBetDate = DateTime.Now.AddHours(1),
				MarketDepth = 344,
				Participant1Original = "Borg",
				Participant2Original = "McEnroe",
				GameInterruptionRule = TennisRuleEnum.Method1.ToString(),
				GameLengthRule = "RegularTime",
				Outcome = OutcomeEnum.Open.ToString(),
				EventNameOriginal = "Wimbledon",
				Reversed = false,
				MatchID = "5678",
				Participant1Info = "A swede",
				Participant2Info = "An angry man",
				WebRequestId = BookmakerEnum.Bet365.ToString() + "/Tennis/1",
				CustomData = "odds info stuf",
				Created = DateTime.Now,
			};

			using (MemoryStream memoryStream = new MemoryStream())
			{
				string json = JsonConvert.SerializeObject(serverOddsEntityLight);

				// Deserializes the JSON string back into the same concrete type to complete the
				// round trip.
				ServerOddsEntityLight serverOddsEntityLight2 = (ServerOddsEntityLight)JsonConvert.DeserializeObject(json, typeof(ServerOddsEntityLight));

				// The original's Fields drive the comparison, with each value read by its Index
				// from both objects and the field Name labelling any failure.
				foreach (Field field in serverOddsEntityLight.Fields)
				{
					Assert.AreEqual(serverOddsEntityLight.GetField(field.Index), serverOddsEntityLight2.GetField(field.Index),
						string.Format(
							"Field {0} didn't serialize/deserialize properly", field.Name));
				}
			}
		}
	}
}
