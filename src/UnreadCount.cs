/*
 * Holds the unread count. Setting emailCount rewrites the label and sends EmailSave to this
 * object.
 */
using UnityEngine;

public class UnreadCount : MonoBehaviour 
{
	public TextMesh displayCount;
	
	public int count = 2;

	public int emailCount
	{
		get
		{
			return count;
		}
		set
		{
			count = value;
			displayCount.text = "(" + count + ") Unread Messages";
			SendMessage("EmailSave");
		}
	}
	
}
