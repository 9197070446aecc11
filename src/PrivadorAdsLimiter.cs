/*
 * Counts IncrementCounter calls against a cap fixed at construction, and the count is never reset.
 */
using UnityEngine;

public class PrivadorAdsLimiter  {


	private int maxLimit;
	private int limitcounter;

	public PrivadorAdsLimiter(int maxLimit){
		limitcounter = 0;
		this.maxLimit = maxLimit;
	}

    public bool IsMaxLimitReached{
		get{ 
		// With maxLimit 2 this is false after one increment and true after two; a cap of zero or
		// less reads as reached at once.
		if (limitcounter < maxLimit) {
				return false;
			} else {
				return true;
			}
		}
	}

	public void IncrementCounter(){
		limitcounter++;
	}

}
