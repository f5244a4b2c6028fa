/*
 * Holds a single static version string for the application.
 */
using UnityEngine;
public class Version
{		
	public static string version = "1.0.361.20150311";
}
