/*
 * Tutorial step numbering in two enums: one for select phases, one for game and office phases,
 * each member one above the member declared before it.
 */
using UnityEngine;

// 튜토리얼 시퀀스.
public enum TUTORIAL_SEQUENCE
{
	none = 0,

	phase_select_001,
	phase_select_002,
};

// 게임 튜토 리얼 시퀀스.
public enum TUTORIAL_GAME_SEQUENCE
{
	/// <summary>
	/// Starting at -1 puts phase_game_001 at 0, so game steps run 0 to 25 and phase_office_001 is
	/// 26, while phase_select_001 is 1.
	/// </summary>
	none = -1,

	// 1집.
	phase_game_001,
	phase_game_002,
	phase_game_003,
	phase_game_004,
	phase_game_005,

	// 3집.
	phase_game_006,
	phase_game_007,
	phase_game_008,
	phase_game_009,
	phase_game_010,
	phase_game_011,
	phase_game_012,

	// 4집.
	phase_game_013,
	phase_game_014,
	phase_game_015,
	phase_game_016,
	phase_game_017,
	phase_game_018,
	phase_game_019,
	phase_game_020,

	// 7집.
	phase_game_021,
	phase_game_022,
	phase_game_023,
	phase_game_024,
	phase_game_025,
	phase_game_026,


	phase_office_001,
	phase_office_002,
	phase_office_003,
	phase_office_004,
	phase_office_005,

	// 113.
	phase_office_006,
	phase_office_007,
	phase_office_008,
	phase_office_009,
	phase_office_010,
	phase_office_011,
	phase_office_012,

	// 155.
	phase_office_013,
	phase_office_014,
	phase_office_015,
	phase_office_016,
	phase_office_017,
	phase_office_018,
	phase_office_019,
};
