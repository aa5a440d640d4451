/*
 * Tests race-position sorting. Start creates seven cars, each with a random lap and waypoint, and
 * then ranks them into positions 1 to 7. For each position, the car chosen is one that no other
 * unplaced car beats. A car is beaten by any car on a higher lap, or by a car on the same lap with
 * a higher waypoint.
 */
using UnityEngine;

public class TestsNorvezo : MonoBehaviour 
{
	private const int MAX_CARS 		= 7;
	private const int MAX_LAPS 		= 3;
	private const int MAX_WAYPOINTS	= 300;

	private class Car
	{
		public int id;
		public int lap;
		public int wayPoint;
		public int currentPosition=-1;
		public bool finished;

		public Car(int idValue, int lapValue, int wayPointValue)
		{
			id = idValue;
			lap = lapValue;
			wayPoint = wayPointValue;
			Debug.Log("Car " + id + ", Lap: " + lap + ", Waypoint: " + wayPoint);
		}
	}

	private System.Collections.Generic.List<Car> _cars 		  = new System.Collections.Generic.List<Car>();
	private System.Collections.Generic.List<Car> _sortedCars = new System.Collections.Generic.List<Car>();
	
	private void Start()
	{
		randomizeCarPositions();
		sortCars();
	}

	private void randomizeCarPositions()
	{
		for(int i=0;i < MAX_CARS; i++)
		{
			// The integer Range excludes its maximum, so lap is 1 to 3 and waypoint is 0 to 299.
			int lap = Random.Range(1,4);
			int waypoint = Random.Range(0,MAX_WAYPOINTS);
			Car newCar = new Car(i,lap,waypoint);
			_cars.Add(newCar);
		}
	}

	private void sortCars()
	{
		Debug.Log("sortCars");
		// Sorting only runs with exactly seven cars. Any other count logs a message and leaves
		// positions unchanged.
		if(_cars.Count != MAX_CARS)
		{
			Debug.Log("Lista _cars vacía, no se pueden ordenar las posiciones de los coches");
			return;
		}

		if(_sortedCars.Count < _cars.Count)
		{
			// The copy holds the same Car objects in _cars order, and its slots are then
			// overwritten by position.
			_sortedCars = new System.Collections.Generic.List<Car>(_cars);
		}

		int[] carPositions = new int[MAX_CARS];
		for(int i=0;i<MAX_CARS;i++){ carPositions[i] = -1; }

		// Mark already finished cars
		foreach(Car c in _sortedCars)
		{
			if(c.finished && c.currentPosition != -1)
			{
				// carPositions is indexed by car id, which matches the car's index in _cars.
				carPositions[c.id] = c.currentPosition;
			}
		}

		// Sorting positions
		for(int pos=1; pos <= MAX_CARS; pos++)
		{
			Debug.Log("Ordenando posición " + pos + "...");
			Car placedCar 	 = null;

			// Car finished race
			if(_sortedCars[pos-1].finished)
			{
				placedCar = _sortedCars[pos-1];
				Debug.Log("Car["+placedCar.id+"] Finished at position: "+placedCar.currentPosition);
			}
			else
			{
				// Example: cars at (lap 2, wp 50), (lap 2, wp 10) and (lap 1, wp 299) take
				// positions 1, 2 and 3. On a full tie, the car later in _cars wins, because
				// placedCar is overwritten.
				foreach(Car c in _cars)
				{
					Debug.Log("car["+c.id+"].pos = " + carPositions[c.id]);

					if(carPositions[c.id] == -1) // Car not yet placed
					{
						bool best = true;
						// Compare with other unplaced cars to see if it's the best 
						foreach(Car carAux in _cars)
						{
							Debug.Log("carAux["+carAux.id+"].pos = " + carPositions[carAux.id]);
							if(carPositions[carAux.id] == -1 && c.id != carAux.id && c.lap <= carAux.lap)
							{
								// Same lap check waypoint
								if(c.lap == carAux.lap)
								{
									if(c.wayPoint < carAux.wayPoint)
									{
										best = false;
									}
								}
								else
								{
									best = false;
								}
							}
						}

						if(best == true)
						{
							placedCar = c; 
						}
					}
				}
			}


			if(placedCar!=null)
			{
				// The position is written to carPositions, so this car is skipped for later
				// positions. It is also written to the car itself and to slot pos-1 of
				// _sortedCars.
				int i = _cars.IndexOf(placedCar);
				carPositions[placedCar.id] = pos;
				_cars[i].currentPosition = pos;
				_sortedCars[pos-1] = _cars[i];
					
				Debug.Log("Sorting Car["+_cars[i].id+"] at position: "+_cars[i].currentPosition);
				for(int x =0; x < carPositions.Length; x++)
				{
					Debug.Log("carPositions["+x+"] = " + carPositions[x]);
				}
			}
			else
			{
				Debug.LogError(":::: ERROR: Me he quedado sin coches");
			}
		}
	}
}
