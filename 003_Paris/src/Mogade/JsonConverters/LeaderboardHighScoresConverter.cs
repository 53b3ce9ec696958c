using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Mogade.JsonConverters {
	public class LeaderboardHighScoresConverter : JsonConverter {
		/// <summary>
		/// Matches any type that an IDictionary&lt;string,int&gt; can be assigned to.
		/// </summary>
		public override bool CanConvert(Type objectType) {
			return typeof(IDictionary<string, int>).IsAssignableFrom(objectType);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {

		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
			var entries = serializer.Deserialize<LeaderboardHighScoreEntry[]>(reader);
			// Entries are added into the dictionary passed in as existingValue, or into a new one
			// if that is null. Duplicate ids throw.
			var result = (IDictionary<string, int>)existingValue ?? new Dictionary<string, int>();
			if (entries == null) return null;
			foreach (var entry in entries)
				result.Add(entry.Id, entry.Points);
			return result;
		}

		public class LeaderboardHighScoreEntry {
			public string Id { get; set; }
			public int Points { get; set; }
		}
	}
}
