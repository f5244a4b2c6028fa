/*
 * Plain data holder that pairs a title with an info string.
 */
using UnityEngine;

public class TestLogEtc 
{
	public string title;
	public string info;
}
