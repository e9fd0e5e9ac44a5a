// Stand-in for the NGUI UI library: UIButton.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public new bool isEnabled = true;
}
