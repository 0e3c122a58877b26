/*
 * Converts between level numbers 2 to 5 and location names, returning null or 0 for unknown input.
 */
using UnityEngine;

public static class Locations {

	public static string getRandomLocation(){
	// Integer Random.Range excludes its maximum, so only 2 to 4 are drawn. It redraws until
	// "OpenLevel" plus levelNum-2 exists; for example, 3 needs "OpenLevel 1".
	int levelNum= Random.Range(2,5);
	while(!PlayerPrefs.HasKey("OpenLevel "+(levelNum-2)))
	 {
	 levelNum= Random.Range(2,5);
	 }
	
		return getNameByNum(levelNum);
	}

	public static string getNameByNum(int num){
	switch(num){
	case 2 :
	return "New York City";
	case 3:
	return "Crane";
	case 4:
	return "Port District";
	case 5:
	return "Port 2";
	}
	return null;
	}
	
		public static int getNumByName(string name){
	switch(name){
	case "New York City" :
	return 2;
	case "Crane":
	return 3;
	case "Port District":
	return 4;
	case "Port 2":
	return 5;
	}
	return 0;
	}
}
