using UnityEngine;

// 組み立て画面の機体の動き：partsAnimが読む状態を順に切り替えて見本の動きをさせる
public class assemAnim : MonoBehaviour {

	public int moveState;		//ブースト 1:噴射
	public int moveStateTwo;	//左腕 3:ブレード 4:ブレード終わり 5:射撃 6:スナイプ 7:スナイプ終わり
	public int moveStateThree;	//右腕（左腕と同じ）
	public int moveStateFour;	//背部ユニット 1:展開

	//見本の順番（千の位:背部 百の位:右腕 十の位:左腕 一の位:ブースト）
	public int[] demoState = { 0, 1, 50, 500, 30, 40, 300, 400, 60, 70, 600, 700, 1000 };
	public float stepTime = 2.0f;
	float timer;
	int step;

	void Update () {
		timer += Time.deltaTime;
		if(timer >= stepTime){
			timer = 0;
			step = (step + 1) % demoState.Length;
			int s = demoState[step];
			moveState = s % 10;
			moveStateTwo = (s / 10) % 10;
			moveStateThree = (s / 100) % 10;
			moveStateFour = (s / 1000) % 10;
		}
	}
}
