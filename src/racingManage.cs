using UnityEngine;

// レースの管理：ロードが終わるとconnectsが有効にする（中身はない）
public class racingManage : MonoBehaviour {
}
