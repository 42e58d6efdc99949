/// <summary>
/// Google Play Games ids for hill leaderboards and achievements. Each string must match the id
/// registered with the game service. The trailing comments name the hill or the unlock rule, and
/// the code refers to the constant names, so renaming one breaks its callers.
/// </summary>
public static class GPGSIds {
	/// <summary>
	/// Leaderboards come one per hill; this one has no hill comment.
	/// </summary>
	public const string leaderboard_lahti_2018 =
		"PLACEHOLDER_LEADERBOARD_LAHTI_2018";
	public const string leaderboard_oslo_2018 = // Oslo Holmenkollbakken Ski Jumping Hill HS 134
		"PLACEHOLDER_LEADERBOARD_OSLO_2018";
	public const string leaderboard_trondheim_2018 = // Trondheim Granåsen
		"PLACEHOLDER_LEADERBOARD_TRONDHEIM_2018";
	/// <summary>
	/// Play achievements exist for five cups: Continental, World, 4 Hills, Ski Flying and Team
	/// Tour.
	/// </summary>
	public const string achievement_ski_flying_world_cup = // Play the Ski Flying World Cup
		"PLACEHOLDER_ACHIEVEMENT_SKI_FLYING_WORLD_CUP";
	public const string achievement_world_championships = // Win any World Championships
		"PLACEHOLDER_ACHIEVEMENT_WORLD_CHAMPIONSHIPS";
	public const string leaderboard_nizhnytagil_2018 = // Nizhny Tagil
		"PLACEHOLDER_LEADERBOARD_NIZHNYTAGIL_2018";
	public const string achievement_legend = // Win gold in every jumper in the game
		"PLACEHOLDER_ACHIEVEMENT_LEGEND";
	public const string leaderboard_planica_2018 = // Planica
		"PLACEHOLDER_LEADERBOARD_PLANICA_2018";
	public const string leaderboard_pyeongchang_2018 = // Pyeongchang
		"PLACEHOLDER_LEADERBOARD_PYEONGCHANG_2018";
	public const string leaderboard_wisla_2018 = // Wisla Malinka
		"PLACEHOLDER_LEADERBOARD_WISLA_2018";
	public const string achievement_feel_the_flow = // Win a gold medal
		"PLACEHOLDER_ACHIEVEMENT_FEEL_THE_FLOW";
	public const string achievement_world_cup = // Play the World Cup
		"PLACEHOLDER_ACHIEVEMENT_WORLD_CUP";
	/// <summary>
	/// Level achievements form a ladder at 10, 15, 20, 30, 50, 70 and 80, listed here out of order.
	/// </summary>
	public const string achievement_elite = // Reach level 70
		"PLACEHOLDER_ACHIEVEMENT_ELITE";
	public const string achievement_professional = // Reach level 30
		"PLACEHOLDER_ACHIEVEMENT_PROFESSIONAL";
	public const string achievement_beginner = // Reach level 10
		"PLACEHOLDER_ACHIEVEMENT_BEGINNER";
	public const string achievement_fireball = // Finish 10 jumps in a row
		"PLACEHOLDER_ACHIEVEMENT_FIREBALL";
	public const string achievement_high_tech = // Spend 500,000 points in the game
		"PLACEHOLDER_ACHIEVEMENT_HIGH_TECH";
	public const string achievement_team_tour = // Play the Ski Team Tour
		"PLACEHOLDER_ACHIEVEMENT_TEAM_TOUR";
	public const string achievement_glider = // Reach a distance of 204m and finish the jump
		"PLACEHOLDER_ACHIEVEMENT_GLIDER";
	public const string leaderboard_zakopane_2018 = // Zakopane-Krokiew
		"PLACEHOLDER_LEADERBOARD_ZAKOPANE_2018";
	public const string achievement_new_season = // Complete a new season
		"PLACEHOLDER_ACHIEVEMENT_NEW_SEASON";
	public const string leaderboard_innsbruck_2018 = // Innsbruck-Bergisel
		"PLACEHOLDER_LEADERBOARD_INNSBRUCK_2018";
	public const string achievement_champion = // Win gold in all 6 hills in one season
		"PLACEHOLDER_ACHIEVEMENT_CHAMPION";
	public const string leaderboard_ruka_2018 = // Ruka Kuusamo
		"PLACEHOLDER_LEADERBOARD_RUKA_2018";
	public const string leaderboard_tauplitz_2018 = // Tauplitz Kulm
		"PLACEHOLDER_LEADERBOARD_TAUPLITZ_2018";
	public const string leaderboard_engelberg_2018 = // Engelberg Titlis
		"PLACEHOLDER_LEADERBOARD_ENGELBERG_2018";
	public const string achievement_real_pro = // Reach level 50
		"PLACEHOLDER_ACHIEVEMENT_REAL_PRO";
	public const string achievement_comeback = // Win a race when trailing in startlist
		"PLACEHOLDER_ACHIEVEMENT_COMEBACK";
	public const string leaderboard_garmisch_2018 = // Garmisch
		"PLACEHOLDER_LEADERBOARD_GARMISCH_2018";
	public const string achievement_checkmate = // Beat your all-time longest jump while attempting a record
		"PLACEHOLDER_ACHIEVEMENT_CHECKMATE";
	public const string achievement_superhero = // Reach level 80
		"PLACEHOLDER_ACHIEVEMENT_SUPERHERO";
	public const string leaderboard_vikersund_2018 = // Vikersund Vikersundbakken
		"PLACEHOLDER_LEADERBOARD_VIKERSUND_2018";
	public const string achievement_stylish = // Collect 8 stars in one jump
		"PLACEHOLDER_ACHIEVEMENT_STYLISH";
	public const string leaderboard_oberstdorf_2018 = // Oberstdorf
		"PLACEHOLDER_LEADERBOARD_OBERSTDORF_2018";
	public const string leaderboard_bischofshofen_2018 = // Bischofshofen
		"PLACEHOLDER_LEADERBOARD_BISCHOFSHOFEN_2018";
	public const string achievement_continental_cup = // Play the Continental Cup
		"PLACEHOLDER_ACHIEVEMENT_CONTINENTAL_CUP";
	public const string achievement_new_record = // Set a new all-time distance record
		"PLACEHOLDER_ACHIEVEMENT_NEW_RECORD";
	public const string achievement_advanced = // Reach level 20
		"PLACEHOLDER_ACHIEVEMENT_ADVANCED";
	public const string achievement_intermediate = // Reach level 15
		"PLACEHOLDER_ACHIEVEMENT_INTERMEDIATE";
	public const string leaderboard_titisee_2018 = // Titisee Neustadt
		"PLACEHOLDER_LEADERBOARD_TITISEE_2018";
	public const string leaderboard_willingen_2018 = // Willingen
		"PLACEHOLDER_LEADERBOARD_WILLINGEN_2018";
	public const string achievement_trained = // Complete the training with 30 m or more
		"PLACEHOLDER_ACHIEVEMENT_TRAINED";
	public const string achievement_mentor = // Win a medal against a level 90 player
		"PLACEHOLDER_ACHIEVEMENT_MENTOR";
	public const string leaderboard_lillehammer_2018 = // Lillehammer Lysgardsbakken
		"PLACEHOLDER_LEADERBOARD_LILLEHAMMER_2018";
	public const string achievement_4_hills_tournament = // Play the Ski 4 Hills Tournament
		"PLACEHOLDER_ACHIEVEMENT_4_HILLS_TOURNAMENT";
	public const string achievement_new_hope = // Win a medal when ranking among the bottom 10
		"PLACEHOLDER_ACHIEVEMENT_NEW_HOPE";
}
