/*
 * Holds GameObject references assigned in the Inspector: two single map objects and ten category
 * arrays. The class has no behaviour of its own.
 */
using UnityEngine;

public class AutoCreationMap : MonoBehaviour {
	
    public GameObject Map;

	public GameObject NewMap;

	public GameObject[] Buildings;
	public GameObject[] Walls;
	public GameObject[] Floor;
	public GameObject[] HideSmallObjects;
	public GameObject[] HideBigObjects;
	public GameObject[] Lamps;
	public GameObject[] Tires;
	public GameObject[] Terrain;
	public GameObject[] SkyCraper;
	public GameObject[] Trees;
	
    /// <summary>
    /// The enum has ten values, one for each array field above and in the same order. Nothing in
    /// this class reads it.
    /// </summary>
    public enum typeOfObjects {
        BLD,
        WLL,
        FLR,
        HSO,
        HBO,
        LMP,
        TIR,
        TRR,
        SKY,
        TRE
    };
    

}
