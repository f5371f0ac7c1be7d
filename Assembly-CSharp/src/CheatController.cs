/*
 * Wires fourteen cheat buttons to InGameManager and shows two dice values. Awake finds the
 * CheatLeft and CheatRight containers and binds the first seven children of each to handlers. Each
 * handler passes its fixed value 0 to 6 to SetCheatLeft or SetCheatRight. Awake also caches the
 * Cheat0 and Cheat1 labels, which DisplayCheatDice1 and DisplayCheatDice2 write into, so both
 * display methods depend on Awake having run.
 */
using UnityEngine;

public class CheatController : MonoBehaviour
{
	UILabel lbCheat0;
	UILabel lbCheat1;

	void Awake()
	{
		Transform t0 = Util.FindChildRecursive(transform, "CheatLeft");
		Transform t1 = Util.FindChildRecursive(transform, "CheatRight");

		EventDelegate ed;

		// EventDelegate binds by method name, so each string must match a handler below; a rename
		// is not checked at compile time.
		ed = new EventDelegate(this, "OnClickCheat0_0");
		// Buttons are taken by sibling index, so each container needs at least seven children in
		// order; child n sends value n.
		t0.GetChild(0).GetComponent<UIButton>().onClick.Add(ed);
		ed = new EventDelegate(this, "OnClickCheat0_1");
		t0.GetChild(1).GetComponent<UIButton>().onClick.Add(ed);
		ed = new EventDelegate(this, "OnClickCheat0_2");
		t0.GetChild(2).GetComponent<UIButton>().onClick.Add(ed);
		ed = new EventDelegate(this, "OnClickCheat0_3");
		t0.GetChild(3).GetComponent<UIButton>().onClick.Add(ed);
		ed = new EventDelegate(this, "OnClickCheat0_4");
		t0.GetChild(4).GetComponent<UIButton>().onClick.Add(ed);
		ed = new EventDelegate(this, "OnClickCheat0_5");
		t0.GetChild(5).GetComponent<UIButton>().onClick.Add(ed);
		ed = new EventDelegate(this, "OnClickCheat0_6");
		t0.GetChild(6).GetComponent<UIButton>().onClick.Add(ed);

		// Right-side buttons follow the same index-to-value mapping, sent to SetCheatRight.
		ed = new EventDelegate(this, "OnClickCheat1_0");
		t1.GetChild(0).GetComponent<UIButton>().onClick.Add(ed);
		ed = new EventDelegate(this, "OnClickCheat1_1");
		t1.GetChild(1).GetComponent<UIButton>().onClick.Add(ed);
		ed = new EventDelegate(this, "OnClickCheat1_2");
		t1.GetChild(2).GetComponent<UIButton>().onClick.Add(ed);
		ed = new EventDelegate(this, "OnClickCheat1_3");
		t1.GetChild(3).GetComponent<UIButton>().onClick.Add(ed);
		ed = new EventDelegate(this, "OnClickCheat1_4");
		t1.GetChild(4).GetComponent<UIButton>().onClick.Add(ed);
		ed = new EventDelegate(this, "OnClickCheat1_5");
		t1.GetChild(5).GetComponent<UIButton>().onClick.Add(ed);
		ed = new EventDelegate(this, "OnClickCheat1_6");
		t1.GetChild(6).GetComponent<UIButton>().onClick.Add(ed);

		// The labels are found anywhere under this object by name, not only inside the two
		// containers.
		lbCheat0 = Util.FindChildRecursive(gameObject, "Cheat0").GetComponent<UILabel>();
		lbCheat1 = Util.FindChildRecursive(gameObject, "Cheat1").GetComponent<UILabel>();
	}

	void OnClickCheat0_0() { InGameManager.Instance.SetCheatLeft(0); }
	void OnClickCheat0_1() { InGameManager.Instance.SetCheatLeft(1); }
	void OnClickCheat0_2() { InGameManager.Instance.SetCheatLeft(2); }
	void OnClickCheat0_3() { InGameManager.Instance.SetCheatLeft(3); }
	void OnClickCheat0_4() { InGameManager.Instance.SetCheatLeft(4); }
	void OnClickCheat0_5() { InGameManager.Instance.SetCheatLeft(5); }
	void OnClickCheat0_6() { InGameManager.Instance.SetCheatLeft(6); }

	void OnClickCheat1_0() { InGameManager.Instance.SetCheatRight(0); }
	void OnClickCheat1_1() { InGameManager.Instance.SetCheatRight(1); }
	void OnClickCheat1_2() { InGameManager.Instance.SetCheatRight(2); }
	void OnClickCheat1_3() { InGameManager.Instance.SetCheatRight(3); }
	void OnClickCheat1_4() { InGameManager.Instance.SetCheatRight(4); }
	void OnClickCheat1_5() { InGameManager.Instance.SetCheatRight(5); }
	void OnClickCheat1_6() { InGameManager.Instance.SetCheatRight(6); }

	public void DisplayCheatDice1(int _value) { lbCheat0.text = _value.ToString(); }
	public void DisplayCheatDice2(int _value) { lbCheat1.text = _value.ToString(); }

}
