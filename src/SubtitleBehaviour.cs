/*
 * Holds the subtitle table and draws the current line near the bottom of the screen. Start fills a
 * key-to-text dictionary, binds itself to the Subtitles singleton and builds two label styles.
 * Subtitles.showSubtitle and hideSubtitle then set or clear actualSub, and OnGUI draws a scaled
 * background texture plus an outlined label only while actualSub is non-null. Start must run
 * before showSubtitle is used, since that method reads subs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using System.Runtime.CompilerServices;
[Serializable]
public class SubtitleBehaviour : MonoBehaviour
{
	/// <summary>
	/// Maps keys passed to Subtitles.showSubtitle to the displayed text; a line break inside a
	/// value starts a second centered line.
	/// </summary>
	public Dictionary<string, string> subs;
	public Texture2D subBG;
	public float subBGWidth;
	public float subBGHeight;
	public string actualSub;
	public Subtitles instance;
	public float subWidth;
	public float subHeight;
	public Vector2 oldSize;
	public Font font;
	public Font fontBackup;
	public GUIStyle textStyle;
	public GUIStyle outlineTextStyle;
	public float outlineStrength;
	public virtual void Start()
	{
		// Reference subtitle box in unscaled units; OnGUI uses x as the drawn width and y only to
		// lift the box off the bottom edge.
		oldSize = new Vector2(820, 132);
		// Background size after screen scaling; OnGUI uses the two values to derive the box height
		// from the reference width.
		subBGWidth = subBG.width * Globals.screenScale.x;
		subBGHeight = subBG.height * Globals.screenScale.y;
		subs = new Dictionary<string, string>();
		subs["anotherSupermutant"] = "THERE IS ANOTHER SUPER MUTANT AHEAD!";
		subs["beat_super"] = "WALT, YOU BEAT THE SUPER MUTANT!";
		subs["bet"] = "YOU BET!";
		subs["canTell"] = "I CAN'T TELL WHAT IT IS.\n IT IS DEFORMED SO BADLY!";
		subs["careful"] = "BE CAREFUL, WALT! THERE IS A SUPER MUTANT AHEAD!";
		subs["congrats_snake"] = "CONGRATULATIONS, WALT! YOU SURVIVED THE SNAKE.";
		subs["creature"] = "THE SEWERS ARE REIGNED BY A HORRIBLE CREATURE.";
		subs["creature2"] = "THE SEWERS ARE REIGNED BY A HORRIBLE CREATURE.";
		subs["didIt"] = "WALT, YOU DID IT - YOU SAVED THE WORLD!";
		subs["dontTouchMe"] = "DON'T TOUCH ME, WALT!";
		subs["eye"] = "WALT, HIT HIM IN THE EYE!";
		subs["eye2"] = "HIT HIM IN THE EYE, WALT!";
		subs["fillRagebar"] = "FILL YOUR RAGE BAR BY EATING BEES.";
		subs["fine"] = "FINE! NOW SHOW ME YOUR SKILLS\n BY EATING THESE NUTRITIOUS FLIES.";
		subs["fling"] = "PULL THE TONGUE AND LET IT FLING BACK.";
		subs["great"] = "AAW, GREAT!";
		subs["great_job"] = "GREAT JOB, WALT!";
		subs["hateOcean"] = "I HATE THE OCEAN...";
		subs["help"] = "WALT, YOU GOTTA HELP US! THE ASTEROID IS MAKING\n ALL BEES MUTATE INTO ALIEN KILLER BEES.";
		subs["hold_on"] = String.Empty;
		subs["kidding"] = "MUTANT KILLER BEES FROM OUTER SPACE?\n YOU MUST BE KIDDING ME!";
		subs["larves"] = "DO NOT LET THE LARVAE HIT YOU!";
		subs["little_cruise"] = String.Empty;
		subs["mutantSnake"] = "THERE IS A MUTANT SNAKE LURKING IN THE DESERT.";
		subs["need"] = "WE NEED YOUR WHIP-TONGUE TO FIGHT THEM OFF!";
		subs["notOnlyFellowBees"] = "IT SEEMS THE ASTEROID HAS NOT\n ONLY AFFECTED MY FELLOW BEES";
		subs["queen"] = "WALT, YOU FOUND THE QUEEN.\n YOU CAN END THIS NIGHTMARE!";
		subs["quick"] = "WALT, BE QUICK. DON'T LET HER SHOOT YOU!";
		subs["rage1"] = "WALT THE FROG'S HAPPENING?!";
		subs["rage2"] = "TASTY AS CAN BEE!";
		subs["rage3"] = "THAT TASTE IS THE BEE'S KNEES!";
		subs["rage4"] = "ALL THESE DRONES - DO I LOOK LIKE A TERRORIST?";
		subs["rage5"] = "BUZZ OFF!";
		subs["rage6"] = "DYIN' AIN'T MUCH OF A LIVIN', BOY!";
		subs["rage7"] = "I'D ASK MYSELF ONE QUESTION: DO I FEEL LUCKY?";
		subs["rage8"] = "GET OFF MY LAWN!";
		subs["rage9"] = "GO AHEAD, MAKE MY DAY!";
		subs["rageButtons"] = "PRESS THE RAGE BUTTONS AT THE SAME TIME.";
		subs["rageInvincible"] = "WALT, YOUR RAGE WILL MAKE YOU INVINCIBLE.";
		subs["remember"] = "DO YOU REMEMBER HOW TO USE IT?";
		subs["sewers_safer"] = "WALT, YOU MADE THE SEWERS A SAFER PLACE.";
		subs["skGreat"] = "GREAT! IT SEEMS THAT YOU GOT WHAT IT TAKES\n TO SAVE THE WORLD.";
		subs["slapHands"] = "SLAP HIS HANDS, WALT!";
		subs["slappingHand"] = "BEWARE OF HIS SLAPPING HAND!";
		subs["snakeFlames"] = "SNAKES FEAR FLAMES, WALT!";
		subs["sting"] = "ITS HUGE STING IS A DEADLY WEAPON.";
		subs["suck"] = "DON'T LET HIM SUCK YOU IN, WALT!";
		subs["supermutants"] = "WALT, IT IS WORSE THAN I THOUGHT!\n SOME BEES MUTATED INTO TERRIFYING SUPER MUTANTS.";
		subs["surprise"] = "ALL BEES ARE SO THANKFUL! WE HAVE A SURPRISE FOR YOU...";
		subs["survived"] = "YOU SURVIVED! I KNEW HE COULDN'T DO YOU ANY HARM.";
		subs["tentis"] = "HIT HER TENTACLES, WALT!";
		subs["thank_me_later"] = "OH WALT, YOU CAN THANK ME LATER!";
		subs["tilt"] = "TILT YOUR PHONE LEFT AND RIGHT TO MOVE.";
		subs["walt_boss_1_1"] = "LOOK WHO'S BAGGING FOR A HIGH FIVE...";
		subs["walt_boss_1_2"] = "UP HIGH, DOWN LOW, TOO SLOW!";
		subs["walt_boss_2_1"] = "YOU ARE OBVIOUSLY ON THE PIPE!";
		subs["walt_boss_2_2"] = "THAT SHOULD FIX THE STINK FROM MY TOILET...";
		subs["walt_boss_3_1"] = "LET'S MAKE SNAKE OIL!";
		subs["walt_boss_3_2"] = "LAST THING HE THOUGHT: WTF?!";
		subs["walt_boss_4_1"] = "DAMN, YOU'RE UGLY!";
		subs["walt_boss_4_2"] = "EVERYBODY HAS THE RIGHT TO BE A SUCKER - ONCE...";
		subs["walt_boss_5_1"] = "YOU SON OF A MUTANT BEE!";
		subs["walt_boss_5_2"] = "ALL MUTANTS MUTED!";
		subs["walt_surprise"] = "SURPRISE...?";
		subs["well_done"] = "WALT, WELL DONE. BUT IT'S NOT OVER, YET.";
		subs["whatAreYouDoing"] = "WALT, WHAT ARE YOU DOING?!";
		subs["rage10"] = "WOULD BEES TASTE BETTER WITH HONEY MUSTARD SAUCE?";
		subs["rage11"] = "THIS IS GONNA HURT ... YOU!";
		subs["rage12"] = "GIVE ME A BREAK!";
		subs["rage13"] = "DID YOUR MOTHER HAVE TENTACLES, TOO?";
		subs["rage14"] = "LET IT BEE!";
		subs["rage15"] = "SO, YOU MADE ME ANGRY...";
		subs["rage16"] = "THAT WAS A BAD IDEA!";
		subs["rage17"] = "COME, GET SOME!";
		subs["rage18"] = "LUNCH TIME!";
		subs["coming_for_you"] = "THEY ARE COMING FOR YOU, WALT!";
		subs["dont_let_him_escape"] = "DON'T LET HIM ESCAPE, WALT!";
		subs["eat_bugs"] = "EAT FRIENDLY BUGS TO HEAL UP!";
		subs["pick_up_bombs"] = "PICK UP THE BOMBS AND THROW THEM BACK!";
		subs["bumble_bee"] = "FROM BUMBLE BEE TO HUMBLE MEAL.";
		subs["wasp"] = "THE WASP WAS NOT TO LAST.";
		subs["twoface"] = "THAT SHOULD GIVE BOTH OF YOUR HEADS\n SOMETHING TO THINK ABOUT.";
		subs["bigmouth"] = "WALT SHOT FIRST!";
		subs["alienbee"] = "7-6-2 millimeter, DULL... YELLOW... JACKET!";
		subs["brainbee"] = "GO AND SLIME SOMEONE ELSE!";
		subs["walt_ende1"] = "SO THIS IS THE END...";
		subs["walt_ende2"] = "...NOT THE END?";
		subs["walt_ende3"] = "WAIT, HOLD ON!\n WHAT THE HELL IS HE TALKING ABOUT?";
		subs["walt_ende4"] = "CAN SOMEONE TAKE ME HOME?";
		subs["walt_ende5"] = "IS THIS THE WAY TO THE POND?";
		subs["walt_ende6"] = "I HATE THE OCEAN...";
		subs["sidekick_ende1"] = "NO, THIS IS NOT THE END, WALT.";
		subs["sidekick_ende2"] = "THERE IS NO SUCH THING. YOU WILL BE REBORN AS\n HALLE BERRY AND MAKE OUT WITH TOM HANKS! - BYE!";
		// Null hides the subtitle; nothing is drawn until showSubtitle sets text.
		actualSub = null;
		// Binds this behaviour only if no singleton exists yet; if Subtitles.getInstance() without
		// arguments ran first, the singleton keeps a null behaviour.
		instance = Subtitles.getInstance(this);
		textStyle = new GUIStyle();
		// Fill color of the text; the black outline style below is drawn underneath it.
		textStyle.normal.textColor = new Color(0, 0.89411765f, 1.0f);
		textStyle.alignment = TextAnchor.MiddleCenter;
		outlineTextStyle = new GUIStyle();
		outlineTextStyle.normal.textColor = Color.black;
		outlineTextStyle.alignment = TextAnchor.MiddleCenter;
		// Pixel offset of each outline copy in drawLabelWithOutline.
		outlineStrength = 1.5f;
	}
	public virtual void OnGUI()
	{
		if (actualSub != null)
		{
			// Width is always the reference 820, and the height keeps the background's proportion.
			// For example, a 1000 by 200 texture at scale 1 gives 200 * 820 / 1000 = 164.
			subWidth = oldSize.x;
			subHeight = subBGHeight * (oldSize.x / subBGWidth);
			// Centered horizontally; the box's top sits half its height, half the reference height
			// and 10 units above the bottom edge. For example, on a 768-high screen at scale 1
			// with height 164, the top is at 768 - 82 - 66 - 10 = 610.
			GUI.DrawTexture(new Rect((Screen.width - subWidth * Globals.screenScale.x) / 2.0f, Screen.height - subHeight * Globals.screenScale.y / 2.0f - oldSize.y * Globals.screenScale.y / 2.0f - 10 * Globals.screenScale.y, subWidth * Globals.screenScale.x, subHeight * Globals.screenScale.y), subBG);
			// The skin font is swapped only for this label and restored afterwards, so other OnGUI
			// code keeps its own font.
			fontBackup = GUI.skin.font;
			GUI.skin.font = font;
			// Uses the same rectangle as the background, so the MiddleCenter styles center the
			// text on it.
			drawLabelWithOutline(new Rect((Screen.width - subWidth * Globals.screenScale.x) / 2.0f, Screen.height - subHeight * Globals.screenScale.y / 2.0f - oldSize.y * Globals.screenScale.y / 2.0f - 10 * Globals.screenScale.y, subWidth * Globals.screenScale.x, subHeight * Globals.screenScale.y), actualSub);
			GUI.skin.font = fontBackup;
		}
	}
	/// <summary>
	/// Fakes an outline by drawing the text four times in black, shifted by outlineStrength, then
	/// once in color on top. With strength 1.5 the black copies land at x-1.5, at x+1.5, and then
	/// at x+1.5 with y-1.5 and with y+1.5.
	/// </summary>
	public virtual void drawLabelWithOutline(Rect pos, string s)
	{
		pos.x -= outlineStrength;
		GUI.Label(pos, s, outlineTextStyle);
		pos.x += outlineStrength * 2;
		GUI.Label(pos, s, outlineTextStyle);
		pos.y -= outlineStrength;
		GUI.Label(pos, s, outlineTextStyle);
		pos.y += outlineStrength * 2;
		GUI.Label(pos, s, outlineTextStyle);
		// Undoes the net shift of +1.5 on x and +1.5 on y, so the colored label lands at the
		// rectangle passed in.
		pos.y -= outlineStrength;
		pos.x -= outlineStrength;
		GUI.Label(pos, s, textStyle);
	}
	public virtual void Main()
	{
	}
}
