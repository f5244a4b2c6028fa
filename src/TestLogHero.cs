/*
 * Plain data record of one hero's levels, kills, deaths and log text.
 */
using UnityEngine;

public class TestLogHero 
{
	public long sn;
	public string name;
	public int grade;
	public int start_lv;
	public int end_lv;
	public int enchant_lv;
	public int kill_count;
	public int death_count;
	public bool formation;
	public string log_string;
}
