/*
 * Reactivates the hero object once it has stayed inactive for over two seconds. Each revival
 * lowers winTimes by one and sets the hero's MovePlane_hero.notDeadTime to 3.
 */
using UnityEngine;

public class GameRun : MonoBehaviour {

	public Transform zhujiaoTr;
	// Use this for initialization
	float checkHeroTime;
	float time1;
	public int winTimes=2;
	float checkEnemyTime;
	void Start () {
		winTimes = 2;
	}
	void initTime(){
		checkHeroTime   = Time.time;
		checkEnemyTime   = Time.time;
	}
	// Update is called once per frame
	void Update () {
		heroDeadAlive ();
	}
	void heroDeadAlive(){
		if (Time.time - checkHeroTime > 1) {
			checkHeroTime = 0;
			if (!zhujiaoTr.gameObject.activeInHierarchy) {
				// A time1 of zero means no countdown is running. The first inactive check records
				// the time, and a check more than 2 seconds later revives the hero.
				if (time1 == 0) {

					time1 = Time.time;
				}else if(Time.time-time1>2){
					winTimes--;
					zhujiaoTr.gameObject.SetActive (true);
					time1 = 0;
					MovePlane_hero mh = zhujiaoTr.GetComponent<MovePlane_hero> ();
					mh.notDeadTime = 3;
				}
			}
		}
	}
	void createEnemy(){
		if (Time.time - checkEnemyTime > 3) {

		}
	}
}
