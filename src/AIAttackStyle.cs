using UnityEngine;

//Could we be random on deciding how this AI attacks the player
//we will do random deceson
public class AIAttackStyle {

	AIAtkStyle atkStyle;
	public AIAttackStyle(){}

	public AIAtkStyle DecideAttackStyle(){
		// Range with int bounds excludes the max, so results are 0 to 100; 0 to 50 picks missiles,
		// 51 to 100 mechs, about even.
		int result = UnityEngine.Random.Range(0,101);

		
		if(result <= 50){
			//missle attack
			atkStyle = AIAtkStyle.Missile;
		}
		
		//mech strike	
		if(result > 50 && result <= 100){
			atkStyle = AIAtkStyle.Mech;
		}

		return atkStyle;
	}
}
