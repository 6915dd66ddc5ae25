/*
 * A plain record of one skill: its IDs and names, level limits, targeting range and area, timing,
 * mana cost, prerequisites and damage. It also carries runtime state: an active flag, a
 * cooldown-check value and a list of sub-skill IDs.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillData
{
	public int skill_id;
	public int skill_name_id;
	public string skill_name;
	public int skill_level;
	public int skill_max_level;
	public int target_type;
	public float range;
	public int area_type;
	public float area;
	public int target_count;
	public float cool_time;
	public float cast_time;
	public float any_time;
	public int use_mana_point;
	public int check_skill_id;
	public int check_skill_type;
	public int check_skill_value;
	public int req_class;
	public int req_level;
	public int req_pre_skill_id;
	public int req_pre_skill_level;
	public int req_item_type;
	public int description_id;
	public string description;
	public int damage;
	public float fCheck_cooltime;
	public bool bActive = false;
	public List<int> listSubSkill = new List<int>();
}
