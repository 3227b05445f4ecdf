/*
 * Byte-sized wire ids in three runs of nine: plain, R and S wires.
 */
namespace Sigma.Model.Wiremap
{
    public enum WireE : byte
    {
        WIRE_1, WIRE_2, WIRE_3, WIRE_4, WIRE_5, WIRE_6, WIRE_7, WIRE_8, WIRE_9_SHIELD,
	    /// <summary>
	    /// Equals 9, the count of the first run; WIRE_1R follows as 10, WIRE_ABSENT is 19 and
	    /// NUM_WIRE_OVERALL_MAX is 29.
	    /// </summary>
	    NUM_WIRE_MAX,

	    WIRE_1R, WIRE_2R, WIRE_3R, WIRE_4R, 
        WIRE_5R, WIRE_6R, WIRE_7R, WIRE_8R, WIRE_9R_SHIELD, 
        WIRE_ABSENT,

	    WIRE_1S, WIRE_2S, WIRE_3S, WIRE_4S, 
        WIRE_5S, WIRE_6S, WIRE_7S, WIRE_8S, WIRE_9S,
        NUM_WIRE_OVERALL_MAX
    }
}
