/*
 * A score record: user name, points, data string and date.
 */
using System;

namespace Mogade {
	public class Score {
		public string UserName { get; set; }
		public int Points { get; set; }
		public string Data { get; set; }
		public DateTime Dated { get; set; }
	}
}
