/*
 * Plain data record for one mission: its world, phase and level position, the level required, its
 * type, circuit and completion flag. Missions builds each one, and getMission returns them.
 */
using UnityEngine;

public class Mission {
	public enum Type {
		Chrono,
		Race,
		Duel
	};

	public int id;
	public int levelNumber;
	public int phaseNumber;
	public int worldNumber;
	public string title;
	public int levelRequired;
	public Type type;
	public int circuitId;
	public bool completed;
	
	public Mission(int idValue, int levelNumberValue, int phaseNumberValue, int worldNumberValue, string titleValue, int levelRequiredValue, Type typeValue, int circuitIdValue, bool completedValue) {
		this.id = idValue;
		this.levelNumber = levelNumberValue;
		this.phaseNumber = phaseNumberValue;
		this.worldNumber = worldNumberValue;
		this.title = titleValue;
		this.levelRequired = levelRequiredValue;
		this.type = typeValue;
		this.circuitId = circuitIdValue;
		this.completed = completedValue;
	}
}
