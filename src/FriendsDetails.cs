/*
 * Data holder for one friend's ID, first name and image URL.
 */
using UnityEngine;

public class FriendsDetails {

	public string ID;
	public string FirstName;
	public string ImageURL;
}
