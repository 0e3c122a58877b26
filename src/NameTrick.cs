// Names a trick line from its codes, as Score.Jump_score writes them: trick[0] holds the flip or
// spin of the jump, the slots after it the air tricks up to the first zero. A trick written again
// in the next slot is the same trick turned further: [0,4,4] is a "Double tailwhip".
public static class NameTrick {

	public static int[] trick = new int[10];

	public static string namedTricks = string.Empty;

	// Builds the name of the codes in trick into namedTricks, e.g. [1,2,16] "Backflip + Barspin + Can can".
	public static string NamedTrick(){
	namedTricks = getJumpName(trick[0]);
	for(int i = 1; i < trick.Length && trick[i] != 0; i++)
	 {
	 int times = 1;
	 while(i + 1 < trick.Length && trick[i + 1] == trick[i])
	  {
	  times++;
	  i++;
	  }
	 string name = getTrickName(trick[i]);
	 if(name == string.Empty)
	  continue;
	 if(times == 2)
	  name = "Double " + name.ToLower();
	 else if(times == 3)
	  name = "Triple " + name.ToLower();
	 else if(times > 3)
	  name = times + "x " + name.ToLower();
	 if(namedTricks != string.Empty)
	  namedTricks += " + ";
	 namedTricks += name;
	 }
	return namedTricks;
	}

	// The name of a line kept as text ("n" a jump, "0|n" an air trick, as MissionOnLevel keeps its
	// additional trick).
	public static string GetNameTrick(string codes){
	string[] words = codes.Split('|');
	for(int i = 0; i < trick.Length; i++)
	 trick[i] = i < words.Length ? int.Parse(words[i]) : 0;
	return NamedTrick();
	}

	// Codes of trick[0]: Score.Jump_score from ControllerStates.num_spin (3 and 4 are the 360s to
	// the stance side and the other, 30 and 40 the 720s).
	private static string getJumpName(int code){
	switch(code){
	case 1:
	return "Backflip";
	case 2:
	return "Frontflip";
	case 3:
	return "360";
	case 4:
	return "Opposite 360";
	case 5:
	return "Flatspin";
	case 6:
	return "Cork";
	case 7:
	return "Double backflip";
	case 20:
	return "Double frontflip";
	case 30:
	return "720";
	case 40:
	return "Opposite 720";
	}
	return string.Empty;
	}

	// Codes of the air tricks: ControllerStates.num_trick, as Trick plays them.
	private static string getTrickName(int code){
	switch(code){
	case 1:
	return "X-up";
	case 2:
	return "Barspin";
	case 21:
	return "Opposite barspin";
	case 3:
	return "No hander";
	case 4:
	return "Tailwhip";
	case 41:
	return "Opposite tailwhip";
	case 5:
	return "Superman";
	case 6:
	return "Toboggan";
	case 7:
	return "Tuck no hander";
	case 8:
	return "Nac nac";
	case 9:
	return "Cliffhanger";
	case 10:
	return "Table top";
	case 11:
	return "Unturn";
	case 12:
	return "Nothing";
	case 13:
	return "Decade";
	case 14:
	return "No foot can can";
	case 15:
	return "Turndown";
	case 16:
	return "Can can";
	case 101:
	return "X-down";
	}
	return string.Empty;
	}
}
