using UnityEngine;

#if UNITY_5_5 || UNITY_5_6
using UnityEngine.Profiling;
#endif

namespace I2.Loc
{
	public static class ScriptLocalization
	{
		public static string Get(string Term) { return Get (Term, false, 0); }
		public static string Get(string Term, bool FixForRTL) { return Get(Term, FixForRTL, 0); }
		public static string Get(string Term, bool FixForRTL, int maxLineLengthForRTL) { return LocalizationManager.GetTermTranslation (Term, FixForRTL, maxLineLengthForRTL); }
		#region Terms

				public static string TEXT__5FORGEPOINTS 
				{
					get 
					{
						return Get ("TEXT_+5FORGEPOINTS");
					}
				}

				public static string TEXT__1FORGEPOINT 
				{
					get 
					{
						return Get ("TEXT_-1FORGEPOINT");
					}
				}

				public static string TEXT_4COOLDOWN 
				{
					get 
					{
						return Get ("TEXT_4COOLDOWN");
					}
				}

				public static string TEXT_ABILITIES 
				{
					get 
					{
						return Get ("TEXT_ABILITIES");
					}
				}

				public static string TEXT_ABOUT 
				{
					get 
					{
						return Get ("TEXT_ABOUT");
					}
				}

				public static string TEXT_ABOUT_CREDITS 
				{
					get 
					{
						return Get ("TEXT_ABOUT_CREDITS");
					}
				}

				public static string TEXT_ABOUT_EULA 
				{
					get 
					{
						return Get ("TEXT_ABOUT_EULA");
					}
				}

				public static string TEXT_ABOUT_PRIVACY 
				{
					get 
					{
						return Get ("TEXT_ABOUT_PRIVACY");
					}
				}

				public static string TEXT_ABOUT_TERMS 
				{
					get 
					{
						return Get ("TEXT_ABOUT_TERMS");
					}
				}

				public static string TEXT_ABOUT_TERMSOFSERVICE 
				{
					get 
					{
						return Get ("TEXT_ABOUT_TERMSOFSERVICE");
					}
				}

				public static string TEXT_ABSORB_DICE 
				{
					get 
					{
						return Get ("TEXT_ABSORB_DICE");
					}
				}

				public static string TEXT_ABSORBCHOSENDICE 
				{
					get 
					{
						return Get ("TEXT_ABSORBCHOSENDICE");
					}
				}

				public static string TEXT_ABSORBNEXT5DAMAGE 
				{
					get 
					{
						return Get ("TEXT_ABSORBNEXT5DAMAGE");
					}
				}

				public static string TEXT_ACHIEVEMENTS 
				{
					get 
					{
						return Get ("TEXT_ACHIEVEMENTS");
					}
				}

				public static string TEXT_ACHIEVEMENTS_DEFEATEDAHTARAKON_GOLDMEDAL 
				{
					get 
					{
						return Get ("TEXT_ACHIEVEMENTS_DEFEATEDAHTARAKON_GOLDMEDAL");
					}
				}

				public static string TEXT_ACHIEVEMENTS_DESCRIPTION 
				{
					get 
					{
						return Get ("TEXT_ACHIEVEMENTS_DESCRIPTION");
					}
				}

				public static string TEXT_ACHIEVEMENTS_UNLOCKEDCOMMONTALENTDIE_PURCHASE 
				{
					get 
					{
						return Get ("TEXT_ACHIEVEMENTS_UNLOCKEDCOMMONTALENTDIE_PURCHASE");
					}
				}

				public static string TEXT_ADD 
				{
					get 
					{
						return Get ("TEXT_ADD");
					}
				}

				public static string TEXT_APPLYPOISON1_ALLENEMIES 
				{
					get 
					{
						return Get ("TEXT_APPLYPOISON1_ALLENEMIES");
					}
				}

				public static string TEXT_APPLYPOISON4_ALLENEMIES 
				{
					get 
					{
						return Get ("TEXT_APPLYPOISON4_ALLENEMIES");
					}
				}

				public static string TEXT_APPROPRIATE_GUARDIAN_ENCOUNTER 
				{
					get 
					{
						return Get ("TEXT_APPROPRIATE_GUARDIAN_ENCOUNTER");
					}
				}

				public static string TEXT_ARDENTBOMBARDMENT 
				{
					get 
					{
						return Get ("TEXT_ARDENTBOMBARDMENT");
					}
				}

				public static string TEXT_AREYOUREALLYSURE 
				{
					get 
					{
						return Get ("TEXT_AREYOUREALLYSURE");
					}
				}

				public static string TEXT_ATTACK 
				{
					get 
					{
						return Get ("TEXT_ATTACK");
					}
				}

				public static string TEXT_ATTACKANOTHERPLAYER 
				{
					get 
					{
						return Get ("TEXT_ATTACKANOTHERPLAYER");
					}
				}

				public static string TEXT_AUTO_SELECT_ROLLED_DICE 
				{
					get 
					{
						return Get ("TEXT_AUTO_SELECT_ROLLED_DICE");
					}
				}

				public static string TEXT_AVOID_DATA_CORRUPTION 
				{
					get 
					{
						return Get ("TEXT_AVOID_DATA_CORRUPTION");
					}
				}

				public static string TEXT_AWARD_GEM 
				{
					get 
					{
						return Get ("TEXT_AWARD_GEM");
					}
				}

				public static string TEXT_AWARD_GEMS 
				{
					get 
					{
						return Get ("TEXT_AWARD_GEMS");
					}
				}

				public static string TEXT_AWARD_GOLD 
				{
					get 
					{
						return Get ("TEXT_AWARD_GOLD");
					}
				}

				public static string TEXT_BEASTIARYMINION_GOLEM 
				{
					get 
					{
						return Get ("TEXT_BEASTIARYMINION_GOLEM");
					}
				}

				public static string TEXT_BESTIARY 
				{
					get 
					{
						return Get ("TEXT_BESTIARY");
					}
				}

				public static string TEXT_BOOST_ATTACKMANA_SHIELDDICE_BY1 
				{
					get 
					{
						return Get ("TEXT_BOOST_ATTACKMANA_SHIELDDICE_BY1");
					}
				}

				public static string TEXT_BOOSTLEVEL 
				{
					get 
					{
						return Get ("TEXT_BOOSTLEVEL");
					}
				}

				public static string TEXT_BUNDLECONTENTS 
				{
					get 
					{
						return Get ("TEXT_BUNDLECONTENTS");
					}
				}

				public static string TEXT_BUY_GEMS 
				{
					get 
					{
						return Get ("TEXT_BUY_GEMS");
					}
				}

				public static string TEXT_BUY_GOLD 
				{
					get 
					{
						return Get ("TEXT_BUY_GOLD");
					}
				}

				public static string TEXT_BUY_NOW 
				{
					get 
					{
						return Get ("TEXT_BUY_NOW");
					}
				}

				public static string TEXT_CANCEL 
				{
					get 
					{
						return Get ("TEXT_CANCEL");
					}
				}

				public static string TEXT_CHAR_PROFILE 
				{
					get 
					{
						return Get ("TEXT_CHAR_PROFILE");
					}
				}

				public static string TEXT_CHARACTERCREATION_CHARACTERNAME 
				{
					get 
					{
						return Get ("TEXT_CHARACTERCREATION_CHARACTERNAME");
					}
				}

				public static string TEXT_CHARACTERCREATION_CREATECHARACTER 
				{
					get 
					{
						return Get ("TEXT_CHARACTERCREATION_CREATECHARACTER");
					}
				}

				public static string TEXT_CHARACTERCREATION_ENTERTEXT 
				{
					get 
					{
						return Get ("TEXT_CHARACTERCREATION_ENTERTEXT");
					}
				}

				public static string TEXT_CHARACTERCREATION_NOFIRSTORLASTNAME 
				{
					get 
					{
						return Get ("TEXT_CHARACTERCREATION_NOFIRSTORLASTNAME");
					}
				}

				public static string TEXT_CHARACTERCREATION_SELECTAVATAR 
				{
					get 
					{
						return Get ("TEXT_CHARACTERCREATION_SELECTAVATAR");
					}
				}

				public static string TEXT_CHARVIEWCAM_BUYNOW 
				{
					get 
					{
						return Get ("TEXT_CHARVIEWCAM_BUYNOW");
					}
				}

				public static string TEXT_CHARVIEWCAM_CHARACTERPROFILE 
				{
					get 
					{
						return Get ("TEXT_CHARVIEWCAM_CHARACTERPROFILE");
					}
				}

				public static string TEXT_CHARVIEWCAM_COMBOS 
				{
					get 
					{
						return Get ("TEXT_CHARVIEWCAM_COMBOS");
					}
				}

				public static string TEXT_CHARVIEWCAM_CONJURENEWDIE 
				{
					get 
					{
						return Get ("TEXT_CHARVIEWCAM_CONJURENEWDIE");
					}
				}

				public static string TEXT_CHARVIEWCAM_COST 
				{
					get 
					{
						return Get ("TEXT_CHARVIEWCAM_COST");
					}
				}

				public static string TEXT_CHARVIEWCAM_CROSSBOW 
				{
					get 
					{
						return Get ("TEXT_CHARVIEWCAM_CROSSBOW");
					}
				}

				public static string TEXT_CHARVIEWCAM_EQUIPPEDDICE 
				{
					get 
					{
						return Get ("TEXT_CHARVIEWCAM_EQUIPPEDDICE");
					}
				}

				public static string TEXT_CHARVIEWCAM_FINISH 
				{
					get 
					{
						return Get ("TEXT_CHARVIEWCAM_FINISH");
					}
				}

				public static string TEXT_CHARVIEWCAM_HALBERD 
				{
					get 
					{
						return Get ("TEXT_CHARVIEWCAM_HALBERD");
					}
				}

				public static string TEXT_CHARVIEWCAM_UNLOCK 
				{
					get 
					{
						return Get ("TEXT_CHARVIEWCAM_UNLOCK");
					}
				}

				public static string TEXT_CHEST 
				{
					get 
					{
						return Get ("TEXT_CHEST");
					}
				}

				public static string TEXT_CHEST_ITEMS 
				{
					get 
					{
						return Get ("TEXT_CHEST_ITEMS");
					}
				}

				public static string TEXT_CHOOSE_DICE 
				{
					get 
					{
						return Get ("TEXT_CHOOSE_DICE");
					}
				}

				public static string TEXT_CHOOSE_DICE_KEEP 
				{
					get 
					{
						return Get ("TEXT_CHOOSE_DICE_KEEP");
					}
				}

				public static string TEXT_CHOOSEDICETOABSORB 
				{
					get 
					{
						return Get ("TEXT_CHOOSEDICETOABSORB");
					}
				}

				public static string TEXT_CHOOSEFACE 
				{
					get 
					{
						return Get ("TEXT_CHOOSEFACE");
					}
				}

				public static string TEXT_COLLECT_REWARDS 
				{
					get 
					{
						return Get ("TEXT_COLLECT_REWARDS");
					}
				}

				public static string TEXT_COMPLETED 
				{
					get 
					{
						return Get ("TEXT_COMPLETED");
					}
				}

				public static string TEXT_CONFIRM 
				{
					get 
					{
						return Get ("TEXT_CONFIRM");
					}
				}

				public static string TEXT_CONGRATS_COMPLETE_CAMPAIGN 
				{
					get 
					{
						return Get ("TEXT_CONGRATS_COMPLETE_CAMPAIGN");
					}
				}

				public static string TEXT_CONJURE_NEW_DIE 
				{
					get 
					{
						return Get ("TEXT_CONJURE_NEW_DIE");
					}
				}

				public static string TEXT_CONNECT 
				{
					get 
					{
						return Get ("TEXT_CONNECT");
					}
				}

				public static string TEXT_CONNECTED 
				{
					get 
					{
						return Get ("TEXT_CONNECTED");
					}
				}

				public static string TEXT_CONNECTING 
				{
					get 
					{
						return Get ("TEXT_CONNECTING");
					}
				}

				public static string TEXT_CONTINUE 
				{
					get 
					{
						return Get ("TEXT_CONTINUE");
					}
				}

				public static string TEXT_COOLDOWN 
				{
					get 
					{
						return Get ("TEXT_COOLDOWN");
					}
				}

				public static string TEXT_COOLDOWN_REDUCED_TO 
				{
					get 
					{
						return Get ("TEXT_COOLDOWN_REDUCED_TO");
					}
				}

				public static string TEXT_COST 
				{
					get 
					{
						return Get ("TEXT_COST");
					}
				}

				public static string TEXT_CREATE_YOUR_CHARACTER 
				{
					get 
					{
						return Get ("TEXT_CREATE_YOUR_CHARACTER");
					}
				}

				public static string TEXT_CREDITNAME 
				{
					get 
					{
						return Get ("TEXT_CREDITNAME");
					}
				}

				public static string TEXT_CURRENTFACES 
				{
					get 
					{
						return Get ("TEXT_CURRENTFACES");
					}
				}

				public static string TEXT_DAILYREWARD 
				{
					get 
					{
						return Get ("TEXT_DAILYREWARD");
					}
				}

				public static string TEXT_DATA_DOWNLOAD_FAILED 
				{
					get 
					{
						return Get ("TEXT_DATA_DOWNLOAD_FAILED");
					}
				}

				public static string TEXT_DEALS_1DAMAGE_HEALSPLAYER1DAMAGE 
				{
					get 
					{
						return Get ("TEXT_DEALS_1DAMAGE_HEALSPLAYER1DAMAGE");
					}
				}

				public static string TEXT_DEFEAT_TO_UNLOCK 
				{
					get 
					{
						return Get ("TEXT_DEFEAT_TO_UNLOCK");
					}
				}

				public static string TEXT_DEFEATED_BY 
				{
					get 
					{
						return Get ("TEXT_DEFEATED_BY");
					}
				}

				public static string TEXT_DEFEATENCOUNTERS_UNLOCKQUESTS 
				{
					get 
					{
						return Get ("TEXT_DEFEATENCOUNTERS_UNLOCKQUESTS");
					}
				}

				public static string TEXT_DEFENSE 
				{
					get 
					{
						return Get ("TEXT_DEFENSE");
					}
				}

				public static string TEXT_DEFENSE_RANKING_COLON 
				{
					get 
					{
						return Get ("TEXT_DEFENSE_RANKING_COLON");
					}
				}

				public static string TEXT_DEFENSERATING_COLON 
				{
					get 
					{
						return Get ("TEXT_DEFENSERATING_COLON");
					}
				}

				public static string TEXT_DICE 
				{
					get 
					{
						return Get ("TEXT_DICE");
					}
				}

				public static string TEXT_DICE_FORGE 
				{
					get 
					{
						return Get ("TEXT_DICE_FORGE");
					}
				}

				public static string TEXT_DICE_INVENTORY 
				{
					get 
					{
						return Get ("TEXT_DICE_INVENTORY");
					}
				}

				public static string TEXT_DICE_OF_ 
				{
					get 
					{
						return Get ("TEXT_DICE_OF_");
					}
				}

				public static string TEXT_DICE_PORTAL 
				{
					get 
					{
						return Get ("TEXT_DICE_PORTAL");
					}
				}

				public static string TEXT_DICE_TYPE_ALLOY 
				{
					get 
					{
						return Get ("TEXT_DICE_TYPE_ALLOY");
					}
				}

				public static string TEXT_DICE_TYPE_BONE 
				{
					get 
					{
						return Get ("TEXT_DICE_TYPE_BONE");
					}
				}

				public static string TEXT_DICE_TYPE_COMPOSITE 
				{
					get 
					{
						return Get ("TEXT_DICE_TYPE_COMPOSITE");
					}
				}

				public static string TEXT_DICE_TYPE_GLASS 
				{
					get 
					{
						return Get ("TEXT_DICE_TYPE_GLASS");
					}
				}

				public static string TEXT_DICE_TYPE_STONE 
				{
					get 
					{
						return Get ("TEXT_DICE_TYPE_STONE");
					}
				}

				public static string TEXT_DICE_TYPE_UNIQUE 
				{
					get 
					{
						return Get ("TEXT_DICE_TYPE_UNIQUE");
					}
				}

				public static string TEXT_DICEINVENTORYSLOT 
				{
					get 
					{
						return Get ("TEXT_DICEINVENTORYSLOT");
					}
				}

				public static string TEXT_DIE 
				{
					get 
					{
						return Get ("TEXT_DIE");
					}
				}

				public static string TEXT_DIE_PORTAL 
				{
					get 
					{
						return Get ("TEXT_DIE_PORTAL");
					}
				}

				public static string TEXT_DIE_RESET 
				{
					get 
					{
						return Get ("TEXT_DIE_RESET");
					}
				}

				public static string TEXT_DIE_RESET_TO_ORIGINAL 
				{
					get 
					{
						return Get ("TEXT_DIE_RESET_TO_ORIGINAL");
					}
				}

				public static string TEXT_DIEFACEFORGECOMPLETE 
				{
					get 
					{
						return Get ("TEXT_DIEFACEFORGECOMPLETE");
					}
				}

				public static string TEXT_DIEFACES 
				{
					get 
					{
						return Get ("TEXT_DIEFACES");
					}
				}

				public static string TEXT_DIEINSPECT 
				{
					get 
					{
						return Get ("TEXT_DIEINSPECT");
					}
				}

				public static string TEXT_DISCOVEREDDICEFACES 
				{
					get 
					{
						return Get ("TEXT_DISCOVEREDDICEFACES");
					}
				}

				public static string TEXT_EMPTYSLOT 
				{
					get 
					{
						return Get ("TEXT_EMPTYSLOT");
					}
				}

				public static string TEXT_ENEMY_ATTACK 
				{
					get 
					{
						return Get ("TEXT_ENEMY_ATTACK");
					}
				}

				public static string TEXT_ENTER_ENCOUNTER 
				{
					get 
					{
						return Get ("TEXT_ENTER_ENCOUNTER");
					}
				}

				public static string TEXT_ENTERDICENAMEHERE 
				{
					get 
					{
						return Get ("TEXT_ENTERDICENAMEHERE");
					}
				}

				public static string TEXT_EQUIP 
				{
					get 
					{
						return Get ("TEXT_EQUIP");
					}
				}

				public static string TEXT_EQUIP8DICEINCOMBAT 
				{
					get 
					{
						return Get ("TEXT_EQUIP8DICEINCOMBAT");
					}
				}

				public static string TEXT_FACEBOOK 
				{
					get 
					{
						return Get ("TEXT_FACEBOOK");
					}
				}

				public static string TEXT_FAILED_LOGIN_RETRY 
				{
					get 
					{
						return Get ("TEXT_FAILED_LOGIN_RETRY");
					}
				}

				public static string TEXT_FILTER_BY_OPTION_ATTACK 
				{
					get 
					{
						return Get ("TEXT_FILTER_BY_OPTION_ATTACK");
					}
				}

				public static string TEXT_FILTER_BY_OPTION_FORGE_POINTS 
				{
					get 
					{
						return Get ("TEXT_FILTER_BY_OPTION_FORGE_POINTS");
					}
				}

				public static string TEXT_FILTER_BY_OPTION_HEALTH 
				{
					get 
					{
						return Get ("TEXT_FILTER_BY_OPTION_HEALTH");
					}
				}

				public static string TEXT_FILTER_BY_OPTION_IN_USE 
				{
					get 
					{
						return Get ("TEXT_FILTER_BY_OPTION_IN_USE");
					}
				}

				public static string TEXT_FILTER_BY_OPTION_LEVEL 
				{
					get 
					{
						return Get ("TEXT_FILTER_BY_OPTION_LEVEL");
					}
				}

				public static string TEXT_FILTER_BY_OPTION_MATERIAL 
				{
					get 
					{
						return Get ("TEXT_FILTER_BY_OPTION_MATERIAL");
					}
				}

				public static string TEXT_FILTER_BY_OPTION_NAME 
				{
					get 
					{
						return Get ("TEXT_FILTER_BY_OPTION_NAME");
					}
				}

				public static string TEXT_FILTERTEXT 
				{
					get 
					{
						return Get ("TEXT_FILTERTEXT");
					}
				}

				public static string TEXT_FINISH 
				{
					get 
					{
						return Get ("TEXT_FINISH");
					}
				}

				public static string TEXT_FOOTWEAR 
				{
					get 
					{
						return Get ("TEXT_FOOTWEAR");
					}
				}

				public static string TEXT_FOOTWEAR_ITEMS 
				{
					get 
					{
						return Get ("TEXT_FOOTWEAR_ITEMS");
					}
				}

				public static string TEXT_FORGE 
				{
					get 
					{
						return Get ("TEXT_FORGE");
					}
				}

				public static string TEXT_FORGE_COMPLETE 
				{
					get 
					{
						return Get ("TEXT_FORGE_COMPLETE");
					}
				}

				public static string TEXT_FORGE_TIME_CALCULATING 
				{
					get 
					{
						return Get ("TEXT_FORGE_TIME_CALCULATING");
					}
				}

				public static string TEXT_FORGED 
				{
					get 
					{
						return Get ("TEXT_FORGED");
					}
				}

				public static string TEXT_FORGEPOINTS 
				{
					get 
					{
						return Get ("TEXT_FORGEPOINTS");
					}
				}

				public static string TEXT_FORGING_CANNOT_ABSORB 
				{
					get 
					{
						return Get ("TEXT_FORGING_CANNOT_ABSORB");
					}
				}

				public static string TEXT_FREE 
				{
					get 
					{
						return Get ("TEXT_FREE");
					}
				}

				public static string TEXT_FULL 
				{
					get 
					{
						return Get ("TEXT_FULL");
					}
				}

				public static string TEXT_GEM 
				{
					get 
					{
						return Get ("TEXT_GEM");
					}
				}

				public static string TEXT_GEMS 
				{
					get 
					{
						return Get ("TEXT_GEMS");
					}
				}

				public static string TEXT_GEMSAWARDED 
				{
					get 
					{
						return Get ("TEXT_GEMSAWARDED");
					}
				}

				public static string TEXT_GENERATES1MANA 
				{
					get 
					{
						return Get ("TEXT_GENERATES1MANA");
					}
				}

				public static string TEXT_GLOBAL 
				{
					get 
					{
						return Get ("TEXT_GLOBAL");
					}
				}

				public static string TEXT_GOLD 
				{
					get 
					{
						return Get ("TEXT_GOLD");
					}
				}

				public static string TEXT_GOLD_PURCHASE 
				{
					get 
					{
						return Get ("TEXT_GOLD_PURCHASE");
					}
				}

				public static string TEXT_GOLDAWARDED 
				{
					get 
					{
						return Get ("TEXT_GOLDAWARDED");
					}
				}

				public static string TEXT_GROUPNAME 
				{
					get 
					{
						return Get ("TEXT_GROUPNAME");
					}
				}

				public static string TEXT_GUARDIAN 
				{
					get 
					{
						return Get ("TEXT_GUARDIAN");
					}
				}

				public static string TEXT_GUARDIAN_DISPLAY_PULL_DATA 
				{
					get 
					{
						return Get ("TEXT_GUARDIAN_DISPLAY_PULL_DATA");
					}
				}

				public static string TEXT_GUARDIAN_DISPLAY_SAVE_DATA 
				{
					get 
					{
						return Get ("TEXT_GUARDIAN_DISPLAY_SAVE_DATA");
					}
				}

				public static string TEXT_GUARDIAN_DISPLAY_SAVING 
				{
					get 
					{
						return Get ("TEXT_GUARDIAN_DISPLAY_SAVING");
					}
				}

				public static string TEXT_GUARDIAN_ENCOUNTER 
				{
					get 
					{
						return Get ("TEXT_GUARDIAN_ENCOUNTER");
					}
				}

				public static string TEXT_GUARDIAN_RATING 
				{
					get 
					{
						return Get ("TEXT_GUARDIAN_RATING");
					}
				}

				public static string TEXT_GUARDIANMODE 
				{
					get 
					{
						return Get ("TEXT_GUARDIANMODE");
					}
				}

				public static string TEXT_GUARDIANRATING 
				{
					get 
					{
						return Get ("TEXT_GUARDIANRATING");
					}
				}

				public static string TEXT_HEADERTEXT 
				{
					get 
					{
						return Get ("TEXT_HEADERTEXT");
					}
				}

				public static string TEXT_HEALWITHIT 
				{
					get 
					{
						return Get ("TEXT_HEALWITHIT");
					}
				}

				public static string TEXT_HERO_POWER 
				{
					get 
					{
						return Get ("TEXT_HERO_POWER");
					}
				}

				public static string TEXT_HERO_POWER_ARCANE_BOLT 
				{
					get 
					{
						return Get ("TEXT_HERO_POWER_ARCANE_BOLT");
					}
				}

				public static string TEXT_HERO_POWER_BEAM_LIGHT 
				{
					get 
					{
						return Get ("TEXT_HERO_POWER_BEAM_LIGHT");
					}
				}

				public static string TEXT_HERO_POWER_MANA_DAMAGE 
				{
					get 
					{
						return Get ("TEXT_HERO_POWER_MANA_DAMAGE");
					}
				}

				public static string TEXT_HERO_POWER_MANA_DAMAGE_ALL 
				{
					get 
					{
						return Get ("TEXT_HERO_POWER_MANA_DAMAGE_ALL");
					}
				}

				public static string TEXT_HERO_POWER_MANA_DETONATION 
				{
					get 
					{
						return Get ("TEXT_HERO_POWER_MANA_DETONATION");
					}
				}

				public static string TEXT_HERO_POWER_MANA_HEALTH 
				{
					get 
					{
						return Get ("TEXT_HERO_POWER_MANA_HEALTH");
					}
				}

				public static string TEXT_HERO_POWER_MANA_NOVA 
				{
					get 
					{
						return Get ("TEXT_HERO_POWER_MANA_NOVA");
					}
				}

				public static string TEXT_HERO_POWER_MAX_MANA_DAMAGE 
				{
					get 
					{
						return Get ("TEXT_HERO_POWER_MAX_MANA_DAMAGE");
					}
				}

				public static string TEXT_HERO_POWERS 
				{
					get 
					{
						return Get ("TEXT_HERO_POWERS");
					}
				}

				public static string TEXT_IN 
				{
					get 
					{
						return Get ("TEXT_IN");
					}
				}

				public static string TEXT_INSPECT_DIE 
				{
					get 
					{
						return Get ("TEXT_INSPECT_DIE");
					}
				}

				public static string TEXT_INVENTORY 
				{
					get 
					{
						return Get ("TEXT_INVENTORY");
					}
				}

				public static string TEXT_ITEMDETAILS 
				{
					get 
					{
						return Get ("TEXT_ITEMDETAILS");
					}
				}

				public static string TEXT_KEEP 
				{
					get 
					{
						return Get ("TEXT_KEEP");
					}
				}

				public static string TEXT_LEADERBOARD 
				{
					get 
					{
						return Get ("TEXT_LEADERBOARD");
					}
				}

				public static string TEXT_LEADERBOARD_DISPLAY_FAILED_RETRIEVE 
				{
					get 
					{
						return Get ("TEXT_LEADERBOARD_DISPLAY_FAILED_RETRIEVE");
					}
				}

				public static string TEXT_LEADERBOARD_DISPLAY_PULL_DATA 
				{
					get 
					{
						return Get ("TEXT_LEADERBOARD_DISPLAY_PULL_DATA");
					}
				}

				public static string TEXT_LEADERBOARD_DISPLAY_RETRIEVING 
				{
					get 
					{
						return Get ("TEXT_LEADERBOARD_DISPLAY_RETRIEVING");
					}
				}

				public static string TEXT_LEADERBOARDS 
				{
					get 
					{
						return Get ("TEXT_LEADERBOARDS");
					}
				}

				public static string TEXT_LEGEND_OF_HEROES 
				{
					get 
					{
						return Get ("TEXT_LEGEND_OF_HEROES");
					}
				}

				public static string TEXT_LEVEL 
				{
					get 
					{
						return Get ("TEXT_LEVEL");
					}
				}

				public static string TEXT_LEVEL_NOCOLON 
				{
					get 
					{
						return Get ("TEXT_LEVEL_NOCOLON");
					}
				}

				public static string TEXT_LEVEL5 
				{
					get 
					{
						return Get ("TEXT_LEVEL5");
					}
				}

				public static string TEXT_LOADING_COLON 
				{
					get 
					{
						return Get ("TEXT_LOADING_COLON");
					}
				}

				public static string TEXT_LOADING_GAME_COLON 
				{
					get 
					{
						return Get ("TEXT_LOADING_GAME_COLON");
					}
				}

				public static string TEXT_LOGGING_IN 
				{
					get 
					{
						return Get ("TEXT_LOGGING_IN");
					}
				}

				public static string TEXT_MAIN_HAND 
				{
					get 
					{
						return Get ("TEXT_MAIN_HAND");
					}
				}

				public static string TEXT_MAIN_HAND_ITEMS 
				{
					get 
					{
						return Get ("TEXT_MAIN_HAND_ITEMS");
					}
				}

				public static string TEXT_MAX 
				{
					get 
					{
						return Get ("TEXT_MAX");
					}
				}

				public static string TEXT_MAXSTAMINA 
				{
					get 
					{
						return Get ("TEXT_MAXSTAMINA");
					}
				}

				public static string TEXT_MINIONS_COLON 
				{
					get 
					{
						return Get ("TEXT_MINIONS_COLON");
					}
				}

				public static string TEXT_NAME 
				{
					get 
					{
						return Get ("TEXT_NAME");
					}
				}

				public static string TEXT_NAME_PREMIUM_BUY_GEMS_TITLE 
				{
					get 
					{
						return Get ("TEXT_NAME_PREMIUM_BUY_GEMS_TITLE");
					}
				}

				public static string TEXT_NAME_PREMIUM_BUY_GOLD_TITLE 
				{
					get 
					{
						return Get ("TEXT_NAME_PREMIUM_BUY_GOLD_TITLE");
					}
				}

				public static string TEXT_NAME_STAMINA_FULL 
				{
					get 
					{
						return Get ("TEXT_NAME_STAMINA_FULL");
					}
				}

				public static string TEXT_NAME_STAMINA_REFILL 
				{
					get 
					{
						return Get ("TEXT_NAME_STAMINA_REFILL");
					}
				}

				public static string TEXT_NAME_STAMINA_SMALL_REFILL 
				{
					get 
					{
						return Get ("TEXT_NAME_STAMINA_SMALL_REFILL");
					}
				}

				public static string TEXT_NAME_STAMINA_SMALL_REFILL_TITLE 
				{
					get 
					{
						return Get ("TEXT_NAME_STAMINA_SMALL_REFILL_TITLE");
					}
				}

				public static string TEXT_NAME_STAMINA_WATCH_AD 
				{
					get 
					{
						return Get ("TEXT_NAME_STAMINA_WATCH_AD");
					}
				}

				public static string TEXT_NAME_WPN_UCMN_SHRT_002 
				{
					get 
					{
						return Get ("TEXT_NAME_WPN_UCMN_SHRT_002");
					}
				}

				public static string TEXT_NEW 
				{
					get 
					{
						return Get ("TEXT_NEW");
					}
				}

				public static string TEXT_NEWDIEACQUIRED 
				{
					get 
					{
						return Get ("TEXT_NEWDIEACQUIRED");
					}
				}

				public static string TEXT_NEWDISCOVERY 
				{
					get 
					{
						return Get ("TEXT_NEWDISCOVERY");
					}
				}

				public static string TEXT_NEWQUESTS 
				{
					get 
					{
						return Get ("TEXT_NEWQUESTS");
					}
				}

				public static string TEXT_NEXT_WAVE 
				{
					get 
					{
						return Get ("TEXT_NEXT_WAVE");
					}
				}

				public static string TEXT_NEXTQUEST 
				{
					get 
					{
						return Get ("TEXT_NEXTQUEST");
					}
				}

				public static string TEXT_NO 
				{
					get 
					{
						return Get ("TEXT_NO");
					}
				}

				public static string TEXT_NO_SERVER_CHECK_CONNECT 
				{
					get 
					{
						return Get ("TEXT_NO_SERVER_CHECK_CONNECT");
					}
				}

				public static string TEXT_NOT_ENOUGH_GOLD 
				{
					get 
					{
						return Get ("TEXT_NOT_ENOUGH_GOLD");
					}
				}

				public static string TEXT_NOTIFICATIONS 
				{
					get 
					{
						return Get ("TEXT_NOTIFICATIONS");
					}
				}

				public static string TEXT_NOTIFY_DIE_LEVEL_UP 
				{
					get 
					{
						return Get ("TEXT_NOTIFY_DIE_LEVEL_UP");
					}
				}

				public static string TEXT_NOTIFY_DIE_LEVEL_UP_SEC_TITLE 
				{
					get 
					{
						return Get ("TEXT_NOTIFY_DIE_LEVEL_UP_SEC_TITLE");
					}
				}

				public static string TEXT_NOTIFY_DIE_LEVEL_UP_TXT 
				{
					get 
					{
						return Get ("TEXT_NOTIFY_DIE_LEVEL_UP_TXT");
					}
				}

				public static string TEXT_NOTIFY_GUARDIAN_DEFEAT 
				{
					get 
					{
						return Get ("TEXT_NOTIFY_GUARDIAN_DEFEAT");
					}
				}

				public static string TEXT_NOTIFY_GUARDIAN_DEFEAT_SEC_TITLE 
				{
					get 
					{
						return Get ("TEXT_NOTIFY_GUARDIAN_DEFEAT_SEC_TITLE");
					}
				}

				public static string TEXT_NOTIFY_GUARDIAN_DEFEAT_TXT 
				{
					get 
					{
						return Get ("TEXT_NOTIFY_GUARDIAN_DEFEAT_TXT");
					}
				}

				public static string TEXT_NOTIFY_GUARDIAN_VICTORY 
				{
					get 
					{
						return Get ("TEXT_NOTIFY_GUARDIAN_VICTORY");
					}
				}

				public static string TEXT_NOTIFY_GUARDIAN_VICTORY_SEC_TITLE 
				{
					get 
					{
						return Get ("TEXT_NOTIFY_GUARDIAN_VICTORY_SEC_TITLE");
					}
				}

				public static string TEXT_NOTIFY_GUARDIAN_VICTORY_TXT 
				{
					get 
					{
						return Get ("TEXT_NOTIFY_GUARDIAN_VICTORY_TXT");
					}
				}

				public static string TEXT_NOTIFY_MINION_SLOT_UNLOCKED 
				{
					get 
					{
						return Get ("TEXT_NOTIFY_MINION_SLOT_UNLOCKED");
					}
				}

				public static string TEXT_NOTIFY_MINION_SLOT_UNLOCKED_TXT 
				{
					get 
					{
						return Get ("TEXT_NOTIFY_MINION_SLOT_UNLOCKED_TXT");
					}
				}

				public static string TEXT_NOTIFY_NEW_FORGE_FACE_UNLOCKED 
				{
					get 
					{
						return Get ("TEXT_NOTIFY_NEW_FORGE_FACE_UNLOCKED");
					}
				}

				public static string TEXT_OFF_HAND 
				{
					get 
					{
						return Get ("TEXT_OFF_HAND");
					}
				}

				public static string TEXT_OFF_HAND_ITEMS 
				{
					get 
					{
						return Get ("TEXT_OFF_HAND_ITEMS");
					}
				}

				public static string TEXT_OFFHAND 
				{
					get 
					{
						return Get ("TEXT_OFFHAND");
					}
				}

				public static string TEXT_OK 
				{
					get 
					{
						return Get ("TEXT_OK");
					}
				}

				public static string TEXT_OK_DIAG_MINION_SEL_CALLBACK 
				{
					get 
					{
						return Get ("TEXT_OK_DIAG_MINION_SEL_CALLBACK");
					}
				}

				public static string TEXT_OK_DIAG_MINION_SEL_SLOT 
				{
					get 
					{
						return Get ("TEXT_OK_DIAG_MINION_SEL_SLOT");
					}
				}

				public static string TEXT_ORIGINALFACES 
				{
					get 
					{
						return Get ("TEXT_ORIGINALFACES");
					}
				}

				public static string TEXT_PASS 
				{
					get 
					{
						return Get ("TEXT_PASS");
					}
				}

				public static string TEXT_PASS_STUNNED 
				{
					get 
					{
						return Get ("TEXT_PASS_STUNNED");
					}
				}

				public static string TEXT_PLAY 
				{
					get 
					{
						return Get ("TEXT_PLAY");
					}
				}

				public static string TEXT_PLAYER 
				{
					get 
					{
						return Get ("TEXT_PLAYER");
					}
				}

				public static string TEXT_PLAYERVSPLAYER 
				{
					get 
					{
						return Get ("TEXT_PLAYERVSPLAYER");
					}
				}

				public static string TEXT_POSITION 
				{
					get 
					{
						return Get ("TEXT_POSITION");
					}
				}

				public static string TEXT_POWERARMOR 
				{
					get 
					{
						return Get ("TEXT_POWERARMOR");
					}
				}

				public static string TEXT_PREMIUMBUNDLES 
				{
					get 
					{
						return Get ("TEXT_PREMIUMBUNDLES");
					}
				}

				public static string TEXT_PREMIUMBUNDLETITLE 
				{
					get 
					{
						return Get ("TEXT_PREMIUMBUNDLETITLE");
					}
				}

				public static string TEXT_PREVENTSSTATUSEFFECTS_ONETURN 
				{
					get 
					{
						return Get ("TEXT_PREVENTSSTATUSEFFECTS_ONETURN");
					}
				}

				public static string TEXT_PURCHASE 
				{
					get 
					{
						return Get ("TEXT_PURCHASE");
					}
				}

				public static string TEXT_QUESTS 
				{
					get 
					{
						return Get ("TEXT_QUESTS");
					}
				}

				public static string TEXT_RANDOM 
				{
					get 
					{
						return Get ("TEXT_RANDOM");
					}
				}

				public static string TEXT_RANDOMEPICMINIONS 
				{
					get 
					{
						return Get ("TEXT_RANDOMEPICMINIONS");
					}
				}

				public static string TEXT_RANK 
				{
					get 
					{
						return Get ("TEXT_RANK");
					}
				}

				public static string TEXT_RANKDOWN 
				{
					get 
					{
						return Get ("TEXT_RANKDOWN");
					}
				}

				public static string TEXT_RANKUP 
				{
					get 
					{
						return Get ("TEXT_RANKUP");
					}
				}

				public static string TEXT_RATING 
				{
					get 
					{
						return Get ("TEXT_RATING");
					}
				}

				public static string TEXT_REDUCE 
				{
					get 
					{
						return Get ("TEXT_REDUCE");
					}
				}

				public static string TEXT_REFILL_STAMINA 
				{
					get 
					{
						return Get ("TEXT_REFILL_STAMINA");
					}
				}

				public static string TEXT_REFLECTDAMAGE1TO1 
				{
					get 
					{
						return Get ("TEXT_REFLECTDAMAGE1TO1");
					}
				}

				public static string TEXT_REFORGED 
				{
					get 
					{
						return Get ("TEXT_REFORGED");
					}
				}

				public static string TEXT_RELOAD 
				{
					get 
					{
						return Get ("TEXT_RELOAD");
					}
				}

				public static string TEXT_REMOVE_DEBUFFFROMPLAYER 
				{
					get 
					{
						return Get ("TEXT_REMOVE_DEBUFFFROMPLAYER");
					}
				}

				public static string TEXT_REROLL 
				{
					get 
					{
						return Get ("TEXT_REROLL");
					}
				}

				public static string TEXT_RESET 
				{
					get 
					{
						return Get ("TEXT_RESET");
					}
				}

				public static string TEXT_RETURN_TOMORROW 
				{
					get 
					{
						return Get ("TEXT_RETURN_TOMORROW");
					}
				}

				public static string TEXT_REVENGE 
				{
					get 
					{
						return Get ("TEXT_REVENGE");
					}
				}

				public static string TEXT_REVIVE_PLAYER 
				{
					get 
					{
						return Get ("TEXT_REVIVE_PLAYER");
					}
				}

				public static string TEXT_REWARD 
				{
					get 
					{
						return Get ("TEXT_REWARD");
					}
				}

				public static string TEXT_REWARDSSENTTOINVENTORY 
				{
					get 
					{
						return Get ("TEXT_REWARDSSENTTOINVENTORY");
					}
				}

				public static string TEXT_ROLL 
				{
					get 
					{
						return Get ("TEXT_ROLL");
					}
				}

				public static string TEXT_ROLL4INCOMBAT 
				{
					get 
					{
						return Get ("TEXT_ROLL4INCOMBAT");
					}
				}

				public static string TEXT_SEARCHING 
				{
					get 
					{
						return Get ("TEXT_SEARCHING");
					}
				}

				public static string TEXT_SELECT 
				{
					get 
					{
						return Get ("TEXT_SELECT");
					}
				}

				public static string TEXT_SELECT_YOUR_AVATAR 
				{
					get 
					{
						return Get ("TEXT_SELECT_YOUR_AVATAR");
					}
				}

				public static string TEXT_SELL 
				{
					get 
					{
						return Get ("TEXT_SELL");
					}
				}

				public static string TEXT_SETTINGS 
				{
					get 
					{
						return Get ("TEXT_SETTINGS");
					}
				}

				public static string TEXT_SETUPYOURDEFENSE 
				{
					get 
					{
						return Get ("TEXT_SETUPYOURDEFENSE");
					}
				}

				public static string TEXT_SHOP 
				{
					get 
					{
						return Get ("TEXT_SHOP");
					}
				}

				public static string TEXT_SHOW_INFO 
				{
					get 
					{
						return Get ("TEXT_SHOW_INFO");
					}
				}

				public static string TEXT_SKIP 
				{
					get 
					{
						return Get ("TEXT_SKIP");
					}
				}

				public static string TEXT_SKIP_DIE_COOLDOWN 
				{
					get 
					{
						return Get ("TEXT_SKIP_DIE_COOLDOWN");
					}
				}

				public static string TEXT_SMALL_REFILL 
				{
					get 
					{
						return Get ("TEXT_SMALL_REFILL");
					}
				}

				public static string TEXT_SOCIALCONNECTIONS 
				{
					get 
					{
						return Get ("TEXT_SOCIALCONNECTIONS");
					}
				}

				public static string TEXT_SOLD_OUT 
				{
					get 
					{
						return Get ("TEXT_SOLD_OUT");
					}
				}

				public static string TEXT_SPACER_COOLDOWN 
				{
					get 
					{
						return Get ("TEXT_SPACER_COOLDOWN");
					}
				}

				public static string TEXT_SPACER_DICE_IN_COMBAT 
				{
					get 
					{
						return Get ("TEXT_SPACER_DICE_IN_COMBAT");
					}
				}

				public static string TEXT_SPACER_DICE_SLOT 
				{
					get 
					{
						return Get ("TEXT_SPACER_DICE_SLOT");
					}
				}

				public static string TEXT_SPACER_DIE 
				{
					get 
					{
						return Get ("TEXT_SPACER_DIE");
					}
				}

				public static string TEXT_SPACER_EPIC 
				{
					get 
					{
						return Get ("TEXT_SPACER_EPIC");
					}
				}

				public static string TEXT_SPACER_FORGE_POINT 
				{
					get 
					{
						return Get ("TEXT_SPACER_FORGE_POINT");
					}
				}

				public static string TEXT_SPACER_FORGE_POINTS 
				{
					get 
					{
						return Get ("TEXT_SPACER_FORGE_POINTS");
					}
				}

				public static string TEXT_SPACER_GEM 
				{
					get 
					{
						return Get ("TEXT_SPACER_GEM");
					}
				}

				public static string TEXT_SPACER_GEMS 
				{
					get 
					{
						return Get ("TEXT_SPACER_GEMS");
					}
				}

				public static string TEXT_SPACER_ITEMS 
				{
					get 
					{
						return Get ("TEXT_SPACER_ITEMS");
					}
				}

				public static string TEXT_SPACER_MATERIAL_CANNOT_ABSORB 
				{
					get 
					{
						return Get ("TEXT_SPACER_MATERIAL_CANNOT_ABSORB");
					}
				}

				public static string TEXT_SPACER_TURNS_OR_LESS 
				{
					get 
					{
						return Get ("TEXT_SPACER_TURNS_OR_LESS");
					}
				}

				public static string TEXT_SPACER_TURNS_OR_MORE 
				{
					get 
					{
						return Get ("TEXT_SPACER_TURNS_OR_MORE");
					}
				}

				public static string TEXT_SPENDALLMANA_DAMAGETARGET_3XSPENTMANA 
				{
					get 
					{
						return Get ("TEXT_SPENDALLMANA_DAMAGETARGET_3XSPENTMANA");
					}
				}

				public static string TEXT_STAMINA 
				{
					get 
					{
						return Get ("TEXT_STAMINA");
					}
				}

				public static string TEXT_STAMINAFULLYREFILLED 
				{
					get 
					{
						return Get ("TEXT_STAMINAFULLYREFILLED");
					}
				}

				public static string TEXT_STATUSEFFECTS 
				{
					get 
					{
						return Get ("TEXT_STATUSEFFECTS");
					}
				}

				public static string TEXT_STOCK 
				{
					get 
					{
						return Get ("TEXT_STOCK");
					}
				}

				public static string TEXT_STONEDICE 
				{
					get 
					{
						return Get ("TEXT_STONEDICE");
					}
				}

				public static string TEXT_TIME 
				{
					get 
					{
						return Get ("TEXT_TIME");
					}
				}

				public static string TEXT_TOOLTIPS_CONNECTION_GUARDIAN_SAVE 
				{
					get 
					{
						return Get ("TEXT_TOOLTIPS_CONNECTION_GUARDIAN_SAVE");
					}
				}

				public static string TEXT_TOOLTIPS_CONNECTION_GUARDIAN_RETRIEVE 
				{
					get 
					{
						return Get ("TEXT_TOOLTIPS_CONNECTION_GUARDIAN_RETRIEVE");
					}
				}

				public static string TEXT_TOOLTIPS_CONNECTION_LEADER_CHECK 
				{
					get 
					{
						return Get ("TEXT_TOOLTIPS_CONNECTION_LEADER_CHECK");
					}
				}

				public static string TEXT_TOOLTIPS_DEFEAT_UNLOCK_PVP 
				{
					get 
					{
						return Get ("TEXT_TOOLTIPS_DEFEAT_UNLOCK_PVP");
					}
				}

				public static string TEXT_TOOLTIPS_LOCKED_FOREST_MAP 
				{
					get 
					{
						return Get ("TEXT_TOOLTIPS_LOCKED_FOREST_MAP");
					}
				}

				public static string TEXT_TOOLTIPS_MAX_EQUIPPED_DICE 
				{
					get 
					{
						return Get ("TEXT_TOOLTIPS_MAX_EQUIPPED_DICE");
					}
				}

				public static string TEXT_TOOLTIPS_MIN_EQUIPPED_DICE 
				{
					get 
					{
						return Get ("TEXT_TOOLTIPS_MIN_EQUIPPED_DICE");
					}
				}

				public static string TEXT_TOOLTIPS_NO_SUITABLE_MATCH 
				{
					get 
					{
						return Get ("TEXT_TOOLTIPS_NO_SUITABLE_MATCH");
					}
				}

				public static string TEXT_TOOLTIPS_OPPONENT_RECENTLY_DEFEATED 
				{
					get 
					{
						return Get ("TEXT_TOOLTIPS_OPPONENT_RECENTLY_DEFEATED");
					}
				}

				public static string TEXT_TOOLTIPS_STAMINA_FULL 
				{
					get 
					{
						return Get ("TEXT_TOOLTIPS_STAMINA_FULL");
					}
				}

				public static string TEXT_TOOLTIPS_TARGET_ENEMY_DEFENDER 
				{
					get 
					{
						return Get ("TEXT_TOOLTIPS_TARGET_ENEMY_DEFENDER");
					}
				}

				public static string TEXT_TOOLTIPS_TEXT_ENTRY_CHECK 
				{
					get 
					{
						return Get ("TEXT_TOOLTIPS_TEXT_ENTRY_CHECK");
					}
				}

				public static string TEXT_TOOLTIPS_TEXT_ENTRY_SHORT 
				{
					get 
					{
						return Get ("TEXT_TOOLTIPS_TEXT_ENTRY_SHORT");
					}
				}

				public static string TEXT_TOOLTIPS_UNABLE_SHOW_AD 
				{
					get 
					{
						return Get ("TEXT_TOOLTIPS_UNABLE_SHOW_AD");
					}
				}

				public static string TEXT_TOTALDICESLOTS 
				{
					get 
					{
						return Get ("TEXT_TOTALDICESLOTS");
					}
				}

				public static string TEXT_TRAVELLING_SHOP 
				{
					get 
					{
						return Get ("TEXT_TRAVELLING_SHOP");
					}
				}

				public static string TEXT_TURNSORLESS 
				{
					get 
					{
						return Get ("TEXT_TURNSORLESS");
					}
				}

				public static string TEXT_TURNSORMORE 
				{
					get 
					{
						return Get ("TEXT_TURNSORMORE");
					}
				}

				public static string TEXT_TUTORIAL_DICE_MACHINE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_DICE_MACHINE");
					}
				}

				public static string TEXT_TUTORIAL_DICE_MACHINE_2 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_DICE_MACHINE_2");
					}
				}

				public static string TEXT_TUTORIAL_DICE_MACHINE_INTRO 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_DICE_MACHINE_INTRO");
					}
				}

				public static string TEXT_TUTORIAL_DIE_MACHINE_CLOSED 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_DIE_MACHINE_CLOSED");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_ABSORB 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_ABSORB");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_CLOSE_DIE_INVENTORY 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_CLOSE_DIE_INVENTORY");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_CLOSE_INSPECT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_CLOSE_INSPECT");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_COMPLETE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_COMPLETE");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_DICE_TAB 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_DICE_TAB");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_DIE_INFO 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_DIE_INFO");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_FINISH_NOW 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_FINISH_NOW");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_INSPECT_FORGED_DIE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_INSPECT_FORGED_DIE");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_INTRO 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_INTRO");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_ITEM_SCREEN 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_ITEM_SCREEN");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_LEVEL_BOOST 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_LEVEL_BOOST");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_REDUCE_COOLDOWN 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_REDUCE_COOLDOWN");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_REEQUIP_DIE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_REEQUIP_DIE");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_REFORGE_POINTS 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_REFORGE_POINTS");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_REFORGE_POINTS_2 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_REFORGE_POINTS_2");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_REFORGE_POINTS_3 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_REFORGE_POINTS_3");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_REFORGE_SCREEN_1 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_REFORGE_SCREEN_1");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_REFORGE_SCREEN_2 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_REFORGE_SCREEN_2");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_REFORGE_SCREEN_3 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_REFORGE_SCREEN_3");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_REFORGE_SCREEN_4 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_REFORGE_SCREEN_4");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_RESET_DIE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_RESET_DIE");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_THIRD_TAB 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_THIRD_TAB");
					}
				}

				public static string TEXT_TUTORIAL_FORGE_TIMER_DIALOGUE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_FORGE_TIMER_DIALOGUE");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_2_COMBAT_RESOLUTION 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_2_COMBAT_RESOLUTION");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_2_COMBAT_START 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_2_COMBAT_START");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_2_DIE_INSPECT_INTRO 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_2_DIE_INSPECT_INTRO");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_2_ENTER_INSPECT_MODE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_2_ENTER_INSPECT_MODE");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_2_EQUIP_DIE_PROMPT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_2_EQUIP_DIE_PROMPT");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_2_INSPECT_DIE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_2_INSPECT_DIE");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_2_INTRO 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_2_INTRO");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_2_LEAVE_INSPECT_MODE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_2_LEAVE_INSPECT_MODE");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_2_REROLL_BLANK 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_2_REROLL_BLANK");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_2_TAP_EQUIP_CIRCLE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_2_TAP_EQUIP_CIRCLE");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_CLOSE_ENEMY_INSPECT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_CLOSE_ENEMY_INSPECT");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_CLOSE_HERO_INSPECT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_CLOSE_HERO_INSPECT");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_CLOSE_PLAYER_INSPECT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_CLOSE_PLAYER_INSPECT");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_COMBAT_RESOLUTION 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_COMBAT_RESOLUTION");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_COMBAT_START 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_COMBAT_START");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_COOLDOWN 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_COOLDOWN");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_ENEMY_STATUS_EFFECT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_ENEMY_STATUS_EFFECT");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_ENTER_ENCOUNTER_BUTTON 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_ENTER_ENCOUNTER_BUTTON");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_ENTER_INSPECT_MODE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_ENTER_INSPECT_MODE");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_FULL_HEALTH 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_FULL_HEALTH");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_INSPECT_ENEMY 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_INSPECT_ENEMY");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_INSPECT_HERO_POWER 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_INSPECT_HERO_POWER");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_INSPECT_PLAYER 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_INSPECT_PLAYER");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_INTRO 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_INTRO");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_LEAVE_INSPECT_MODE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_LEAVE_INSPECT_MODE");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_PLAYER_STATUS_EFFECT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_PLAYER_STATUS_EFFECT");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_TAP_EQUIP_CIRCLE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_TAP_EQUIP_CIRCLE");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_3_USE_HERO_POWER 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_3_USE_HERO_POWER");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_4_DIE_PURCHASED 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_4_DIE_PURCHASED");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_4_DIE_PURCHASED_2 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_4_DIE_PURCHASED_2");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_4_INTRO 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_4_INTRO");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_4_MERCHANT_INTRO 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_4_MERCHANT_INTRO");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_BOOST_LEVEL_BUTTON 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_BOOST_LEVEL_BUTTON");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_BOSS_WAVE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_BOSS_WAVE");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_CLOSE_DIE_INVENTORY 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_CLOSE_DIE_INVENTORY");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_DICE_TAB 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_DICE_TAB");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_FORGE_COMPLETE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_FORGE_COMPLETE");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_INTRO 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_INTRO");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_ITEM_SCREEN 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_ITEM_SCREEN");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_LOOK_AT_ENEMIES 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_LOOK_AT_ENEMIES");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_NO_FORGE_POINTS 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_NO_FORGE_POINTS");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_PAUSE_BUTTON 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_PAUSE_BUTTON");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_REEQUIP_DIE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_REEQUIP_DIE");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_REFORGE_BUTTON 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_REFORGE_BUTTON");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_REFORGE_SCREEN_1 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_REFORGE_SCREEN_1");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_REFORGE_SCREEN_2 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_REFORGE_SCREEN_2");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_REFORGE_SCREEN_4 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_REFORGE_SCREEN_4");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_SCROLLMAP 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_SCROLLMAP");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_TAKE_BOSS 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_TAKE_BOSS");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_TAP_CHARACTER_PORTRAIT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_TAP_CHARACTER_PORTRAIT");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_TAP_GLASS_DIE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_TAP_GLASS_DIE");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_TAP_LEAVE_COMBAT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_TAP_LEAVE_COMBAT");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_5_YES_LEAVE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_5_YES_LEAVE");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_DIE_INSPECT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_DIE_INSPECT");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_DIE_SCREEN 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_DIE_SCREEN");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_ENCOUNTER_INTRO 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_ENCOUNTER_INTRO");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_ENCOUNTER_REWARDS 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_ENCOUNTER_REWARDS");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_ENEMY_INTRO 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_ENEMY_INTRO");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_ENTER_ENCOUNTER_BUTTON 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_ENTER_ENCOUNTER_BUTTON");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_FACE_VIEW 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_FACE_VIEW");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_INTRODUCTION_1 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_INTRODUCTION_1");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_SELECT_FIRST_FOR_REROLL 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_SELECT_FIRST_FOR_REROLL");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_TAP_EQUIP_CIRCLE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_TAP_EQUIP_CIRCLE");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_TRAVEL_INTRO 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_TRAVEL_INTRO");
					}
				}

				public static string TEXT_TUTORIAL_INTRO_WAIT_FOR_ENEMY 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_INTRO_WAIT_FOR_ENEMY");
					}
				}

				public static string TEXT_TUTORIAL_ITEM_COMBO_DESCRIPTION 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_ITEM_COMBO_DESCRIPTION");
					}
				}

				public static string TEXT_TUTORIAL_ITEM_COMBO_EQUIP_DIE_PROMPT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_ITEM_COMBO_EQUIP_DIE_PROMPT");
					}
				}

				public static string TEXT_TUTORIAL_ITEM_COMBO_EQUIP_ITEM 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_ITEM_COMBO_EQUIP_ITEM");
					}
				}

				public static string TEXT_TUTORIAL_ITEM_COMBO_INTRO 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_ITEM_COMBO_INTRO");
					}
				}

				public static string TEXT_TUTORIAL_ITEM_COMBO_INVENTORY_INFO 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_ITEM_COMBO_INVENTORY_INFO");
					}
				}

				public static string TEXT_TUTORIAL_ITEM_COMBO_TAP_ON_ITEM_SLOT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_ITEM_COMBO_TAP_ON_ITEM_SLOT");
					}
				}

				public static string TEXT_TUTORIAL_PVPATTACK_CONTINUE_FROM_LOSS 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPATTACK_CONTINUE_FROM_LOSS");
					}
				}

				public static string TEXT_TUTORIAL_PVPATTACK_EXPLAIN_GUARDIAN_CARD 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPATTACK_EXPLAIN_GUARDIAN_CARD");
					}
				}

				public static string TEXT_TUTORIAL_PVPATTACK_SHOW_BATTLE_DETAIL 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPATTACK_SHOW_BATTLE_DETAIL");
					}
				}

				public static string TEXT_TUTORIAL_PVPATTACK_SHOW_BATTLE_START 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPATTACK_SHOW_BATTLE_START");
					}
				}

				public static string TEXT_TUTORIAL_PVPATTACK_SHOW_CLOSING_WORDS 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPATTACK_SHOW_CLOSING_WORDS");
					}
				}

				public static string TEXT_TUTORIAL_PVPATTACK_SHOW_GUARDIAN_SETUP 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPATTACK_SHOW_GUARDIAN_SETUP");
					}
				}

				public static string TEXT_TUTORIAL_PVPATTACK_SHOW_LEADERBOARD_INFO 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPATTACK_SHOW_LEADERBOARD_INFO");
					}
				}

				public static string TEXT_TUTORIAL_PVPATTACK_SHOW_MAP_HINT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPATTACK_SHOW_MAP_HINT");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_BEGIN_MINION_INTRODUCTION 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_BEGIN_MINION_INTRODUCTION");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_CLCIK_ICON_SLOT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_CLCIK_ICON_SLOT");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_EXPLAIN_MINION_SWAP 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_EXPLAIN_MINION_SWAP");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_GUARDIAN_SCREEN 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_GUARDIAN_SCREEN");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_ON_SELECT_ENCOUNTER 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_ON_SELECT_ENCOUNTER");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_PICK_MINION_SEL_BUT_TAP 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_PICK_MINION_SEL_BUT_TAP");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_PICK_NEW_MINION_BUTTON_TAP 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_PICK_NEW_MINION_BUTTON_TAP");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_SHOW_COLOSSEUM_INTRO 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_SHOW_COLOSSEUM_INTRO");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_SHOW_GUARDIAN_RULES 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_SHOW_GUARDIAN_RULES");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_SHOW_MINION_ATTACK_STAT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_SHOW_MINION_ATTACK_STAT");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_SHOW_MINION_FATIGUE_STAT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_SHOW_MINION_FATIGUE_STAT");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_SHOW_MINION_HEALTH_STAT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_SHOW_MINION_HEALTH_STAT");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_SHOW_MINION_STATS 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_SHOW_MINION_STATS");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_SHOW_MINION_STATUS_EFFECTS 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_SHOW_MINION_STATUS_EFFECTS");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_SHOW_NEW_MINION 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_SHOW_NEW_MINION");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_SHOW_PLACEMENT_WARNING 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_SHOW_PLACEMENT_WARNING");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_SHOW_REWARD_INV_BUTTON 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_SHOW_REWARD_INV_BUTTON");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_SHOW_UNLOCK_SLOTS 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_SHOW_UNLOCK_SLOTS");
					}
				}

				public static string TEXT_TUTORIAL_PVPDEFEND_SHOW_WAVE_SEQUENCE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_PVPDEFEND_SHOW_WAVE_SEQUENCE");
					}
				}

				public static string TEXT_TUTORIAL_QUEST_DESCRIPTION 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_QUEST_DESCRIPTION");
					}
				}

				public static string TEXT_TUTORIAL_QUEST_INTRO 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_QUEST_INTRO");
					}
				}

				public static string TEXT_TUTORIAL_QUEST_TAP_TAB 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_QUEST_TAP_TAB");
					}
				}

				public static string TEXT_TUTORIAL_SHOW_DEFEATING_A_REALMS_CARETAKER 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_SHOW_DEFEATING_A_REALMS_CARETAKER");
					}
				}

				public static string TEXT_TUTORIAL_SHOW_TAP_TO_ENTER_REALM 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_SHOW_TAP_TO_ENTER_REALM");
					}
				}

				public static string TEXT_TUTORIAL_SHOW_UNLOCKED_REALM_CAN_REVISIT 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_SHOW_UNLOCKED_REALM_CAN_REVISIT");
					}
				}

				public static string TEXT_TUTORIAL_TAP_TO_CONTINUE 
				{
					get 
					{
						return Get ("TEXT_TUTORIAL_TAP_TO_CONTINUE");
					}
				}

				public static string TEXT_UNABLE_LOAD 
				{
					get 
					{
						return Get ("TEXT_UNABLE_LOAD");
					}
				}

				public static string TEXT_UNLOCK 
				{
					get 
					{
						return Get ("TEXT_UNLOCK");
					}
				}

				public static string TEXT_UNLOCKEDMINIONSLOT 
				{
					get 
					{
						return Get ("TEXT_UNLOCKEDMINIONSLOT");
					}
				}

				public static string TEXT_VENDORS_DUNKTRAINS 
				{
					get 
					{
						return Get ("TEXT_VENDORS_DUNKTRAINS");
					}
				}

				public static string TEXT_VIEWVIDEOREPLAYS 
				{
					get 
					{
						return Get ("TEXT_VIEWVIDEOREPLAYS");
					}
				}

				public static string TEXT_WATCH_AD 
				{
					get 
					{
						return Get ("TEXT_WATCH_AD");
					}
				}

				public static string TEXT_WATCHAD 
				{
					get 
					{
						return Get ("TEXT_WATCHAD");
					}
				}

				public static string TEXT_WAVE1 
				{
					get 
					{
						return Get ("TEXT_WAVE1");
					}
				}

				public static string TEXT_WAVE2 
				{
					get 
					{
						return Get ("TEXT_WAVE2");
					}
				}

				public static string TEXT_WAVE3_BOSS 
				{
					get 
					{
						return Get ("TEXT_WAVE3_BOSS");
					}
				}

				public static string TEXT_WAVES_COLON 
				{
					get 
					{
						return Get ("TEXT_WAVES_COLON");
					}
				}

				public static string TEXT_WEAPON 
				{
					get 
					{
						return Get ("TEXT_WEAPON");
					}
				}

				public static string TEXT_WEAPON_ITEMS 
				{
					get 
					{
						return Get ("TEXT_WEAPON_ITEMS");
					}
				}

				public static string TEXT_WEEKLY 
				{
					get 
					{
						return Get ("TEXT_WEEKLY");
					}
				}

				public static string TEXT_WININ 
				{
					get 
					{
						return Get ("TEXT_WININ");
					}
				}

				public static string TEXT_XP_COLON 
				{
					get 
					{
						return Get ("TEXT_XP_COLON");
					}
				}

				public static string TEXT_YES 
				{
					get 
					{
						return Get ("TEXT_YES");
					}
				}

				public static string TEXT_YOUARENOW 
				{
					get 
					{
						return Get ("TEXT_YOUARENOW");
					}
				}

				public static string TEXT_NAME_INVENTORY 
				{
					get 
					{
						return Get ("TEXT_NAME_INVENTORY");
					}
				}

				#endregion
	}
}
