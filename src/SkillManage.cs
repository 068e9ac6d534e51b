/*
 * Highlights one skill icon with its own colour and resets every other icon to white. Skill 1 is
 * selected at start, and other scripts can read the choice through the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Skills
{
	public string name;
	public Image OBJ;
	public Color32 color;
}


public class SkillManage : MonoBehaviour 
{
	public static SkillManage instance;

	public int NumberSkill;

	public Skills[] Skills;

	private void Awake ()
	{
		instance = this;
	}

	private void Start ()
	{
		ChangeSkill (1);
	}

	public void ChangeSkill (int skill)
	{
		// An index outside the array leaves every icon white but is still stored as the selection.
		NumberSkill = skill;
		for(int i = 0; i < Skills.Length; i++)
		{
			if(NumberSkill == i)
				Skills[i].OBJ.color = Skills[i].color;
			else
				Skills[i].OBJ.color = Color.white;
		}
	}
}
