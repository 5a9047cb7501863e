/*
 * Holds a fixed table of per-stage color sets and hands out the set for a requested stage number.
 * The static constructor fills a shared dictionary keyed 0 to 15 from one builder method per stage
 * before the type is first used, so every instance reads the same table. CurrentStageColor folds
 * large stage numbers back into range and wraps the colors with that number in a StageColor. It
 * also stores that result, so the stageColor property returns the most recent lookup. Instances
 * come from the lazily created getInstance property, and the dictionary is only filled during
 * static construction.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnvironmentColor
{
	/// <summary>
	/// Written only by CurrentStageColor; until that method runs, stageColor returns this field's
	/// default value.
	/// </summary>
	StageColor _stageColor;
	/// <summary>
	/// Created on the first read of getInstance and reused after that.
	/// </summary>
	private static EnvironmentColor instance;
	public int stageNum;
	/// <summary>
	/// Static, so all instances share it; it is filled once with keys 0 through 15 and no gaps,
	/// which makes Count 16 and Count-1 the highest key.
	/// </summary>
	private static Dictionary<int,ColorMaterials> setOfColorMaterials;

	/// <summary>
	/// Runs once before the type is first used, so the table is complete before any lookup or
	/// getInstance call.
	/// </summary>
	static EnvironmentColor ()
	{
		setOfColorMaterials = new Dictionary<int,ColorMaterials> ();
		InitializedColorLevel ();
	}

	/// <summary>
	/// Read-only view of the last lookup; it does not compute anything itself.
	/// </summary>
	public StageColor stageColor
	{
		get { return _stageColor; }
	}

	/// <summary>
	/// Builds the instance the first time it is read; every later read returns that same object.
	/// </summary>
	public static EnvironmentColor getInstance {
		get {
			if (instance == null) {
				instance = new EnvironmentColor ();
			}
			return instance;
		}
	}

    #region Private functions

    /// <summary>
    /// Each StageN builder returns a new ColorMaterials for one stage; roadMatColor is opaque white
    /// in all fifteen, and roadGlowColor has alpha 130 except in stages ten to twelve, where it is
    /// 255.
    /// </summary>
    static ColorMaterials StageFifteen()
    {
        // tunnelMatColor equals ringMatColor here and in every other stage builder.
        return new ColorMaterials
        {
            fogCamera = new Color32(189, 93, 82, 255),
            ambientColor = new Color32(101, 62, 40, 255),
            roadMatColor = new Color32(255, 255, 255, 255),
            roadGlowColor = new Color32(255, 146, 14, 130),
            enemyMatColor = new Color32(48, 23, 18, 255),
            ringMatColor = new Color32(178, 57, 24, 255),
            tunnelMatColor = new Color32(178, 57, 24, 255),
            colliderMatColor = new Color32(0, 170, 255, 255),
            frameGlowMatColor = new Color32(49, 29, 19, 255),
            boostMatColor = new Color32(206, 99, 47, 255)
        };
    }

    /// <summary>
    /// colliderMatColor is opaque black here and in stages one, eleven and twelve.
    /// </summary>
    static ColorMaterials StageFourteen()
    {
        return new ColorMaterials
        {
            fogCamera = new Color32(240, 239, 198, 255),
            ambientColor = new Color32(163, 89, 53, 255),
            roadMatColor = new Color32(255, 255, 255, 255),
            roadGlowColor = new Color32(242, 126, 62, 130),
            enemyMatColor = new Color32(182, 177, 0, 255),
            ringMatColor = new Color32(255, 206, 118, 255),
            tunnelMatColor = new Color32(255, 206, 118, 255),
            colliderMatColor = new Color32(0, 0, 0, 255),
            frameGlowMatColor = new Color32(129, 125, 0, 255),
            boostMatColor = new Color32(197, 110, 69, 255)
        };
    }

    /// <summary>
    /// Enemy, ring, tunnel, collider and frame glow all share one color here, as they do in stages
    /// two through ten; stage two uses this same 119, 225, 216 value.
    /// </summary>
    static ColorMaterials StageThirteen()
    {
        return new ColorMaterials
        {
            fogCamera = new Color32(255, 161, 164, 255),
            ambientColor = new Color32(128, 169, 22, 255),
            roadMatColor = new Color32(255, 255, 255, 255),
            roadGlowColor = new Color32(73, 216, 121, 130),
            enemyMatColor = new Color32(119, 225, 216, 255),
            ringMatColor = new Color32(119, 225, 216, 255),
            tunnelMatColor = new Color32(119, 225, 216, 255),
            colliderMatColor = new Color32(119, 225, 216, 255),
            frameGlowMatColor = new Color32(119, 225, 216, 255),
            boostMatColor = new Color32(60, 182, 76, 255)
        };
    }

    static ColorMaterials StageTwelve()
    {
        return new ColorMaterials
        {
            fogCamera = new Color32(22, 56, 91, 255),
            ambientColor = new Color32(177, 202, 176, 255),
            roadMatColor = new Color32(255, 255, 255, 255),
            roadGlowColor = new Color32(131, 120, 100, 255),
            enemyMatColor = new Color32(11, 34, 21, 255),
            ringMatColor = new Color32(5, 36, 37, 255),
            tunnelMatColor = new Color32(5, 36, 37, 255),
            colliderMatColor = new Color32(0, 0, 0, 255),
            frameGlowMatColor = new Color32(30, 39, 4, 255),
            boostMatColor = new Color32(88, 80, 64, 255),
        };
    }

    /// <summary>
    /// Enemy and frame glow colors match stage one, while ring, fog, ambient and boost differ.
    /// </summary>
    static ColorMaterials StageEleven()
    {
        return new ColorMaterials
        {
            fogCamera = new Color32(146, 154, 255, 255),
            ambientColor = new Color32(167, 139, 111, 255),
            roadMatColor = new Color32(255, 255, 255, 255),
            roadGlowColor = new Color32(255, 146, 14, 255),
            enemyMatColor = new Color32(0, 97, 182, 255),
            ringMatColor = new Color32(109, 152, 30, 255),
            tunnelMatColor = new Color32(109, 152, 30, 255),
            colliderMatColor = new Color32(0, 0, 0, 255),
            frameGlowMatColor = new Color32(0, 38, 129, 255),
            boostMatColor = new Color32(144, 100, 45, 255)
        };
    }

    /// <summary>
    /// The only stage whose ambientColor is opaque black.
    /// </summary>
    static ColorMaterials StageTen()
    {
        return new ColorMaterials
        {
            fogCamera = new Color32(188, 52, 21, 255),
            ambientColor = new Color32(0, 0, 0, 255),
            roadMatColor = new Color32(255, 255, 255, 255),
            roadGlowColor = new Color32(255, 70, 0, 255),
            enemyMatColor = new Color32(255, 0, 0, 255),
            ringMatColor = new Color32(255, 0, 0, 255),
            tunnelMatColor = new Color32(255, 0, 0, 255),
            colliderMatColor = new Color32(255, 0, 0, 255),
            frameGlowMatColor = new Color32(255, 0, 0, 255),
            boostMatColor = new Color32(255, 90, 0, 255)
        };
    }

    static ColorMaterials StageNine()
    {
        return new ColorMaterials
        {
            fogCamera = new Color32(230, 208, 255, 255),
            ambientColor = new Color32(204, 187, 21, 255),
            roadMatColor = new Color32(255, 255, 255, 255),
            roadGlowColor = new Color32(126, 122, 255, 130),
            enemyMatColor = new Color32(251, 109, 0, 255),
            ringMatColor = new Color32(251, 109, 0, 255),
            tunnelMatColor = new Color32(251, 109, 0, 255),
            colliderMatColor = new Color32(251, 109, 0, 255),
            frameGlowMatColor = new Color32(251, 109, 0, 255),
            boostMatColor = new Color32(160, 115, 65, 255)
        };
    }

    /// <summary>
    /// Shares its five-field color 251, 109, 0 with stage nine; only fog, ambient, road glow and
    /// boost differ between them.
    /// </summary>
    static ColorMaterials StageEight()
    {
        return new ColorMaterials
        {
            fogCamera = new Color32(13, 30, 34, 255),
            ambientColor = new Color32(255, 131, 12, 255),
            roadMatColor = new Color32(255, 255, 255, 255),
            roadGlowColor = new Color32(142, 142, 142, 130),
            enemyMatColor = new Color32(251, 109, 0, 255),
            ringMatColor = new Color32(251, 109, 0, 255),
            tunnelMatColor = new Color32(251, 109, 0, 255),
            colliderMatColor = new Color32(251, 109, 0, 255),
            frameGlowMatColor = new Color32(251, 109, 0, 255),
            boostMatColor = new Color32(251, 231, 72, 255)
        };
    }

    static ColorMaterials StageSeven()
    {
        return new ColorMaterials
        {
            fogCamera = new Color32(255, 200, 150, 255),
            ambientColor = new Color32(127, 50, 167, 255),
            roadMatColor = new Color32(255, 255, 255, 255),
            roadGlowColor = new Color32(255, 73, 73, 130),
            enemyMatColor = new Color32(255, 186, 64, 255),
            ringMatColor = new Color32(255, 186, 64, 255),
            tunnelMatColor = new Color32(255, 186, 64, 255),
            colliderMatColor = new Color32(255, 186, 64, 255),
            frameGlowMatColor = new Color32(255, 186, 64, 255),
            boostMatColor = new Color32(234, 114, 86, 255)
        };
    }

    static ColorMaterials StageSix()
    {
        return new ColorMaterials() {
            fogCamera = new Color32(76, 182, 210, 255),
            ambientColor = new Color32(26, 141, 31, 255),
            roadMatColor = new Color32(255, 255, 255, 255),
            roadGlowColor = new Color32(178, 255, 0, 130),
            enemyMatColor = new Color32(170, 210, 158, 255),
            ringMatColor = new Color32(170, 210, 158, 255),
            tunnelMatColor = new Color32(170, 210, 158, 255),
            colliderMatColor = new Color32(170, 210, 158, 255),
            frameGlowMatColor = new Color32(170, 210, 158, 255),
            boostMatColor = new Color32(0, 165, 255, 255)
        };
    }

    static ColorMaterials StageFive()
    {
        return new ColorMaterials() {
            fogCamera = new Color32(154, 249, 239, 255),
            ambientColor = new Color32(0, 140, 255, 255),
            roadMatColor = new Color32(255, 255, 255, 255),
            roadGlowColor = new Color32(0, 192, 255, 130),
            enemyMatColor = new Color32(0, 170, 255, 255),
            ringMatColor = new Color32(0, 170, 255, 255),
            tunnelMatColor = new Color32(0, 170, 255, 255),
            colliderMatColor = new Color32(0, 170, 255, 255),
            frameGlowMatColor = new Color32(0, 170, 255, 255),
            boostMatColor = new Color32(22, 51, 195, 255)
        };
    }

    /// <summary>
    /// Stages three, four and six use the same five-field color 170, 210, 158 and differ only in
    /// fog, ambient, road glow and boost.
    /// </summary>
    static ColorMaterials StageFour()
    {
        return new ColorMaterials() {
            fogCamera = new Color32(152, 252, 249, 255),
            ambientColor = new Color32(88, 79, 65, 255),
            roadMatColor = new Color32(255, 255, 255, 255),
            roadGlowColor = new Color32(65, 138, 212, 130),
            enemyMatColor = new Color32(170, 210, 158, 255),
            ringMatColor = new Color32(170, 210, 158, 255),
            tunnelMatColor = new Color32(170, 210, 158, 255),
            colliderMatColor = new Color32(170, 210, 158, 255),
            frameGlowMatColor = new Color32(170, 210, 158, 255),
            boostMatColor = new Color32(212, 188, 86, 255)
        };
    }

    static ColorMaterials StageThree()
    {
        return new ColorMaterials() {
            fogCamera = new Color32(187, 199, 80, 255),
            ambientColor = new Color32(99, 103, 90, 255),
            roadMatColor = new Color32(255, 255, 255, 255),
            roadGlowColor = new Color32(125, 255, 0, 130),
            enemyMatColor = new Color32(170, 210, 158, 255),
            ringMatColor = new Color32(170, 210, 158, 255),
            tunnelMatColor = new Color32(170, 210, 158, 255),
            colliderMatColor = new Color32(170, 210, 158, 255),
            frameGlowMatColor = new Color32(170, 210, 158, 255),
            boostMatColor = new Color32(66, 63, 44, 255)
        };
    }

    static ColorMaterials StageTwo()
    {
        return new ColorMaterials() {
            fogCamera = new Color32(232, 185, 240, 255),
            ambientColor = new Color32(108, 144, 174, 255),
            roadMatColor = new Color32(255, 255, 255, 255),
            roadGlowColor = new Color32(126, 21, 54, 130),
            enemyMatColor = new Color32(119, 225, 216, 255),
            ringMatColor = new Color32(119, 225, 216, 255),
            tunnelMatColor = new Color32(119, 225, 216, 255),
            colliderMatColor = new Color32(119, 225, 216, 255),
            frameGlowMatColor = new Color32(119, 225, 216, 255),
            boostMatColor = new Color32(197, 207, 225, 255)
        };
    }

    static ColorMaterials StageOne()
    {
        return new ColorMaterials() {
            fogCamera = new Color32(240, 240, 240, 255), 
            ambientColor = new Color32(156, 210, 255, 255),
            roadMatColor = new Color32(255, 255, 255, 255),
            roadGlowColor = new Color32(0, 139, 255, 130),
            enemyMatColor = new Color32(0, 97, 182, 255),
            ringMatColor = new Color32(118, 255, 249, 255),
            tunnelMatColor = new Color32(118, 255, 249, 255),
            colliderMatColor = new Color32(0, 0, 0, 255),
            frameGlowMatColor = new Color32(0, 38, 129, 255),
            boostMatColor = new Color32(0, 37, 216, 255)
        };
    }

    /// <summary>
    /// Keys 0 and 1 both receive StageOne values, each from its own call; after that stage N sits
    /// at key N, up to key 15.
    /// </summary>
    static void InitializedColorLevel()
    {
        SetDictionary(0, StageOne());
        SetDictionary(1, StageOne());
        SetDictionary(2, StageTwo());
        SetDictionary(3, StageThree());
        SetDictionary(4, StageFour());
        SetDictionary(5, StageFive());
        SetDictionary(6, StageSix());
        SetDictionary(7, StageSeven());
        SetDictionary(8, StageEight());
        SetDictionary(9, StageNine());
        SetDictionary(10, StageTen());
        SetDictionary(11, StageEleven());
        SetDictionary(12, StageTwelve());
        SetDictionary(13, StageThirteen());
        SetDictionary(14, StageFourteen());
        SetDictionary(15, StageFifteen());
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException when the key is already present, so each key can be
    /// registered only once.
    /// </summary>
    static void SetDictionary(int stageLevel, ColorMaterials _colorMaterials)
    {
        setOfColorMaterials.Add(stageLevel, _colorMaterials);
    }

    #endregion 

    /// <summary>
    /// Returns a new StageColor on each call and overwrites _stageColor with it, so stageColor
    /// reflects the latest request.
    /// </summary>
    public StageColor CurrentStageColor(int _stageNumber)
    {
        // Numbers above the highest key, 15, are reduced modulo 15 rather than 16. For example, 16
        // becomes 1 and 30 becomes 0, both giving StageOne colors, while 20 becomes 5. Numbers
        // from 0 to 15 and negative numbers pass through this step unchanged.
        if (_stageNumber > setOfColorMaterials.Count-1) { _stageNumber %= 15; }

        StageColor stageColor = StageDetails(_stageNumber);
        _stageColor = stageColor;
        return stageColor;
    }

    /// <summary>
    /// stageNum keeps the already wrapped number, so a request for stage 16 reads back 1.
    /// </summary>
    StageColor StageDetails(int _stageNumber)
    {
        return new StageColor () {
            stageNum = _stageNumber,
            colorMaterials = ColorMat(_stageNumber)
        };
    }

    ColorMaterials ColorMat(int _stageNumber)
    {
        // Negative numbers clamp to 0, so stage -3 gets StageOne colors. Numbers arriving through
        // CurrentStageColor are at most 15 by this point, so the lookup finds an existing key.
        _stageNumber = Mathf.Clamp(_stageNumber, 0, setOfColorMaterials.Count);
        return setOfColorMaterials[_stageNumber];
    }
}
