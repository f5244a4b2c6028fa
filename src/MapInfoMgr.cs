/*
 * Map progress panel with check marks for killed enemies and collected boxes, plus a running power
 * bonus percentage. Start clears the counters, hides every enemy slot, shows two box slots and
 * shows 0%. KillEnemy and GetBox tick the next check in order and do nothing once the slots run
 * out.
 */
using UnityEngine;

public class MapInfoMgr : MonoBehaviour
{
	public UILabel powerUpRate;
	public UISprite powerUpIcon;
	public UISprite powerDownIcon;
	
	public GameObject[] Boxs;
	public UISprite[] BoxChecks;
	public GameObject[] Enemys;
	public UISprite[] Monsters;
	public UISprite[] MonsterChecks;
	
	private int kill_count;
	private int box_count;
	private float powerup;
	
	// Use this for initialization
	void Start()
	{
		kill_count = 0;
		box_count = 0;
		
		SetMaxEnemy(0);
		SetMaxBox(2);

		powerup = 0f;
		UpdateBonusPower(powerup);
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	public void KillEnemy()
	{
		if (kill_count < Monsters.Length)
		{
			MonsterChecks[kill_count].enabled = true;
			
			kill_count++;
		}
	}
	
	public void GetBox()
	{
		if (box_count < Boxs.Length)
		{
			BoxChecks[box_count].enabled = true;
			
			box_count++;
		}
	}
	
	/// <summary>
	/// power is a fraction that accumulates as percent, so 0.15 twice gives 30%. The display
	/// truncates toward zero, so -0.5 shows "0%" with the up icon.
	/// </summary>
	public void SetPower(float power)
	{
		double d_power = power * 100.0f;
		powerup += (float)d_power;
		UpdateBonusPower(powerup);
	}
	
	private void UpdateBonusPower(float power){
		int percent = (int)power;
		if (percent >= 0){
			powerUpIcon.enabled = true;
			powerDownIcon.enabled = false;
		} else {
			powerUpIcon.enabled = false;
			powerDownIcon.enabled = true;
		}
			
		powerUpRate.text = string.Format("{0}%", percent.ToString());
	}
	
	/// <summary>
	/// Clears every check and shows only the first count enemy slots; 0 hides them all.
	/// </summary>
	public void SetMaxEnemy(int count)
	{
		for (int i=0; i<Monsters.Length; i++)
		{
			MonsterChecks[i].enabled = false;
			
			if (count > i)
			{
				Enemys[i].SetActive(true);
			}
			else
			{
				Enemys[i].SetActive(false);
			}
		}
	}
	
	public void SetMaxBox(int count)
	{
		for (int i=0; i<Boxs.Length; i++)
		{
			BoxChecks[i].enabled = false;

			if (count > i)
			{
				Boxs[i].gameObject.SetActive(true);
			}
			else
			{
				Boxs[i].gameObject.SetActive(false);
			}
		}
	}
}
