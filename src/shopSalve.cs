/*
 * Builds a random part code: the type picks a two-letter kind, the kind picks which number list to
 * draw from, and a rarity digit is appended.
 */
using UnityEngine;

// ショップのサルベージ：種類ごとにランダムでパーツを一つ選ぶ
public class shopSalve {

	//サルベージで出るパーツ番号
	public static string[] prtsMainCode = numbers(23);		//胴体・脚部・背部
	public static string[] prtsWepCode = numbers(72);		//武器（規定違反は除く）
	public static string[] prtsAssistCode = numbers(42);	//アシスト
	static string[] prtsOpCode = numbers(28);				//オプション

	//type 0:胴体・脚部・背部 1:武器・アシスト・OP 2:【SP】胴体 3:【SP】脚部 4:【SP】背部 5:【SP】武器 6:【SP】アシスト・OP
	//戻り値は 種類2文字 + パーツ番号2桁 + ★-1の1桁（例 "lg053" = ★4の脚部05）
	public static string salvegeParts (int type) {
		string[] main = { "bo", "lg", "bk" };
		string kind;
		if(type == 0){
			kind = main[Random.Range(0, 3)];
		}
		else if(type == 1){
			kind = new string[] { "la", "ra", "as", "op" }[Random.Range(0, 4)];
		}
		else if(type == 5){
			kind = Random.Range(0, 2) == 0 ? "la" : "ra";
		}
		else if(type == 6){
			kind = Random.Range(0, 2) == 0 ? "as" : "op";
		}
		else{
			// Types 2, 3 and 4 give "bo", "lg" and "bk".
			kind = main[type - 2];
		}

		string[] codes = prtsMainCode;
		if(kind == "la" || kind == "ra"){
			codes = prtsWepCode;
		}
		else if(kind == "as"){
			codes = prtsAssistCode;
		}
		else if(kind == "op"){
			codes = prtsOpCode;
		}

		//SPは★5以上、通常は低い★ほど出やすい。オプションに★はない
		int rare = Random.Range(0, Random.Range(1, 11));
		if(type >= 2){
			rare = Random.Range(4, 10);
		}
		if(kind == "op"){
			rare = 0;
		}
		return kind + codes[Random.Range(0, codes.Length)] + rare;
	}

	//"01"から順の番号
	static string[] numbers (int count) {
		string[] list = new string[count];
		for(int i = 0; i < count; i++){
			// Two digits with a leading zero: 5 gives "05" and 23 gives "23".
			list[i] = (i + 1).ToString("00");
		}
		return list;
	}
}
