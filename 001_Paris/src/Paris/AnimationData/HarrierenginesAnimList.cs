/*
 * Numbers nine engine animations 0 to 8 as three triples of begin, cycle and end.
 */
namespace Paris.AnimationData
{
	public enum HarrierenginesAnimList
	{
		BackEngineBegin,
		BackEngineCycle,
		BackEngineEnd,
		JetEnginesBegin,
		JetEnginesCycle,
		JetEnginesEnd,
		JetEnginesSideBegin,
		JetEnginesSideCycle,
		JetEnginesSideEnd
	}
}
