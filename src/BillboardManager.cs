using UnityEngine;

public class BillboardManager : MonoBehaviour {
	private int _Count;

	[SerializeField]
	private	Billboard[]	_list = new Billboard[0];

	// Use this for initialization
	void Start () {
		// The list is gathered once at Start, so billboards created later are never updated.
		_list = FindObjectsOfType(typeof(Billboard)) as Billboard[];
	}
	
	// Update is called once per frame
	void Update () {
		_Count = _list.Length;
		for(var i = 0; i < _Count; i++) 
		{
		    _list[i].UpdateMe();
		}
	}
}
