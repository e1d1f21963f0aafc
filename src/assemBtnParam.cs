/*
 * One block in the garage list: assemMain fills btnNo, type and nop before Start, which finds
 * assemMain on "gameSys", picks title or entry mode by the "title" name suffix, sets the sprite
 * and hooks the click to assemMain. Title blocks darken when they hold the equipped part, and
 * repaint whenever titleBlockColorUpdate is raised.
 */
using UnityEngine;

// 組み立て画面の一覧ボタン：assemMainが番号と種類を入れ、押すとassemMainに伝える
public class assemBtnParam : MonoBehaviour {

	public int btnNo;
	public int type;	//0:胴体 1:脚部 2:背部 3:武器 4:アシスト 5:オプション
	public int nop;		//タイトルに出す所持数

	//装備を変えたらタイトルの色を塗りなおす
	public static bool titleBlockColorUpdate = false;
	bool titleBlockColorUpdatePrivate = false;

	assemMain amSc;
	UIButton myBtn;
	bool titleSw;

	string[] wepSprite = { "", "w01", "w10", "w19", "w28", "w37", "w46", "w55", "w64" };
	string[] wepCategory = { "", "RFL", "SMG", "CNN", "GRD", "SCN", "BLD", "TRP", "ETC" };
	string[] subSprite = { "", "msl", "rkt", "trp", "etc" };
	string[] subCategory = { "", "MSL", "RKT", "TRP", "ETC" };

	void Start () {
		amSc = GameObject.Find("gameSys").GetComponent<assemMain>();
		myBtn = GetComponent<UIButton>();
		UISprite mySprite = GetComponent<UISprite>();
		UILabel myLabel = transform.FindChild("Label").gameObject.GetComponent<UILabel>();

		//タイトルブロックは名前が「番号title」
		titleSw = gameObject.name.EndsWith("title");

		if(titleSw){
			EventDelegate.Add(myBtn.onClick, btacTitleBtn);
			myLabel.text = nop.ToString("00");
			UILabel myLabel01 = transform.FindChild("category").gameObject.GetComponent<UILabel>();
			// Only weapon titles 1 to 8 get a sprite and category; other titles keep the prefab's
			// sprite.
			if(type == 3 && btnNo <= 8){
				mySprite.spriteName = wepSprite[btnNo];
				myLabel01.text = wepCategory[btnNo];
			}
			else if(type == 4){
				mySprite.spriteName = subSprite[btnNo];
				myLabel01.text = subCategory[btnNo];
			}
			myBtn.normalSprite = mySprite.spriteName;
			titleColorUpdate();
		}
		else{
			EventDelegate.Add(myBtn.onClick, btacNormalBtn);
			//パーツの絵
			mySprite.spriteName = "blkwso".Substring(type, 1) + btnNo.ToString("00");
			myBtn.normalSprite = mySprite.spriteName;
			myLabel.text = string.Empty;
		}
	}

	void Update () {
		if(titleSw){
			// The flag is cleared one frame after it is seen, so every title block gets one frame
			// to repaint before the static flag goes down.
			if(titleBlockColorUpdatePrivate){
				titleBlockColorUpdate = false;
				titleBlockColorUpdatePrivate = false;
			}
			if(titleBlockColorUpdate){
				titleBlockColorUpdatePrivate = true;
				titleColorUpdate();
			}
		}
	}

	//装備中のパーツが入っているタイトルを暗くする
	void titleColorUpdate () {
		int nowEquipNum = 0;
		int category = 0;
		if(type == 3){
			if(amSc.nowSelectColumn == 4){
				// Column 4 checks the left arm, any other column the right arm; the first two
				// characters are the part number.
				nowEquipNum = int.Parse(varMan.prtsLarm.Substring(0, 2));
			}
			else{
				nowEquipNum = int.Parse(varMan.prtsRarm.Substring(0, 2));
			}
			// Nine weapons per category, e.g. weapon 10 gives (10-1)/9+1 = 2.
			category = (nowEquipNum - 1) / 9 + 1;
		}
		else if(type == 4){
			nowEquipNum = int.Parse(varMan.prtsSub.Substring(0, 2));
			// Assists split at 20, 29 and 38, e.g. 25 falls in category 2 and 40 in category 4.
			category = nowEquipNum < 20 ? 1 : nowEquipNum < 29 ? 2 : nowEquipNum < 38 ? 3 : 4;
		}
		if(category == btnNo){
			myBtn.defaultColor = new Color(0.7f, 0.7f, 0.7f);
		}
		else{
			myBtn.defaultColor = new Color(1, 1, 1);
		}
		myBtn.UpdateColor(true);
	}

	public void btacTitleBtn () {
		amSc.btacTitle(btnNo);
	}

	//オプションは0から数える
	public void btacNormalBtn () {
		if(type == 5){
			// Option buttons are numbered from 1, but assemMain counts them from 0.
			amSc.btacOption(btnNo - 1);
		}
		else{
			amSc.btacNormal(btnNo);
		}
	}
}
