/*
 * Holds every built-in level as a hard-coded digit string with two best-mark values, grouped into
 * four sectors of 20 levels each. The first call to GetLevel builds a single shared instance whose
 * constructor fills all four lists in order; later calls only index into them. The sector picks
 * the list, and the level number is the list position, fixed by the order of the Add calls. Sector
 * 4 is special-cased with one fixed level made anew on every call, and any other sector yields
 * null.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Plain data holder. The default arguments let the generators create an empty entry and fill its
/// fields afterwards.
/// </summary>
public class Level
{
    public string levelStructure;
    public int bestSteps;
    public int bestBombs;

    /// <summary>
    /// Takes steps before bombs, the reverse of the order the generators assign them. Switching the
    /// generators to this constructor needs care with argument order.
    /// </summary>
    public Level(string levelStructure="", int bestSteps=0, int bestBombs=0)
    {
        this.levelStructure = levelStructure;
        this.bestSteps = bestSteps;
        this.bestBombs = bestBombs;
    }
};

public partial class LevelsList
{
    /// <summary>
    /// Null until the first GetLevel call, then kept for the rest of the run.
    /// </summary>
    private static LevelsList instance;

    /// <summary>
    /// One list per sector, each indexed 0 to 19. GetLevel maps sector numbers 0 to 3 onto these
    /// four fields.
    /// </summary>
    private List<Level> sector0;
    private List<Level> sector1;
    private List<Level> sector2;
    private List<Level> sector3;
	
	private LevelsList()
	{
        // Set before the generators run. GetLevel discards the result of new and reads this field
        // instead.
        instance = this;
        GenerateSector0();
        GenerateSector1();
        GenerateSector2();
        GenerateSector3();
	}

    /// <summary>
    /// For sectors 0 to 3, the stored Level object itself is returned, so any change a caller makes
    /// to it is seen by later calls. A level number outside 0 to 19 throws
    /// ArgumentOutOfRangeException from the list indexer. For example, GetLevel(2, 0) returns the
    /// first entry added in GenerateSector2.
    /// </summary>
    public static Level GetLevel(int sector,int level)
	{
        // Lazy build: all four sectors are generated on the first request, whichever sector it
        // asks for.
        if (instance == null)
			new LevelsList();
        
        if (sector == 0)
        {
            return instance.sector0[level];
        }
        if (sector == 1)
        {
            return instance.sector1[level];
        }

		if (sector == 2)
		{
			return instance.sector2[level];
		}

		if (sector == 3)
		{
			return instance.sector3[level];
		}
		
		// Sector 4 ignores the level number. GameManager likewise treats sector 4 specially,
		// reusing sector 0's materials.
		if (sector == 4)
		{
			// Built anew on each call, so changes to it are not kept, unlike the stored levels.
			return new Level("000000000000000000000000000000000000000010000000000000000000000000000000000000000", 1, 1);
		}
		
		// Negative sectors and sectors above 4 end here.
		return null;
	}

    /// <summary>
    /// The Add order below fixes each level's number, so inserting or removing an entry renumbers
    /// every entry after it.
    /// </summary>
    void GenerateSector0()
    {
        // A new list replaces any earlier one, so running a generator again does not duplicate
        // entries.
        sector0 = new List<Level>();
		// One variable is reused, but every new Level() is a separate object, so each Add stores a
		// distinct entry.
		Level aux;
		
        // Level 0 of sector 0, returned by GetLevel(0, 0).
        aux = new Level();
        aux.levelStructure = "222222222222121222222020222210000012222000222210000012222020222222121222222222222";
        // Fields are set after construction, bombs before steps; every entry below follows the
        // same pattern.
        aux.bestBombs = 5;
        aux.bestSteps = 4;
        sector0.Add(aux);
		
        // Level 1 of sector 0.
        aux = new Level();
        aux.levelStructure = "222212222222000222221000122200202002100000001200202002221000122222000222222212222";
        aux.bestBombs = 3;
        aux.bestSteps = 5;
        sector0.Add(aux);
		
        // Level 2 of sector 0.
        aux = new Level();
        aux.levelStructure = "222222222222222222220001022221000022220000022220000122220100022222222222222222222";
        aux.bestBombs = 5;
        aux.bestSteps = 3;
        sector0.Add(aux);
		
        // Level 3 of sector 0.
        aux = new Level();
        aux.levelStructure = "222101222222000222222000222000000000100000001000000000222000222222000222222101222";
        aux.bestBombs = 3;
        aux.bestSteps = 5;
        sector0.Add(aux);
		
		
        // Level 4 of sector 0.
        aux = new Level();
        aux.levelStructure = "200100222200000222210001222200022222200000002222220002222100012222000002222001002";
        aux.bestBombs = 5;
        aux.bestSteps = 5;
        sector0.Add(aux);
		
        // Level 5 of sector 0.
        aux = new Level();
        aux.levelStructure = "222212222222101222221202122210000012221202122222202222222202222222101222222212222";
        aux.bestBombs = 6;
        aux.bestSteps = 5;
        sector0.Add(aux);
		
        // Level 6 of sector 0.
        aux = new Level();
        aux.levelStructure = "002222222033022222232322222203330222222323222222033302222223232222220331222222212";
        aux.bestBombs = 3;
        aux.bestSteps = 9;
        sector0.Add(aux);
		
        // Level 7 of sector 0.
        aux = new Level();
        aux.levelStructure = "222222222222222222000222000020222020020222020021222120022000220000000000222000222";
        aux.bestBombs = 1;
        aux.bestSteps = 3;
        sector0.Add(aux);
		
        // Level 8 of sector 0.
        aux = new Level();
        aux.levelStructure = "223222222212022222022202222202220222220202022222022202222202220222220212222222322";
        aux.bestBombs = 5;
        aux.bestSteps = 6;
        sector0.Add(aux);
		
        // Level 9 of sector 0.
        aux = new Level();
        aux.levelStructure = "222212222222101222221000122210000012100000001222000222222000222222000222222010222";
        aux.bestBombs = 4;
        aux.bestSteps = 5;
        sector0.Add(aux);
		
        // Level 10 of sector 0.
        aux = new Level();
        aux.levelStructure = "222222222222222222222010222222000222222000222222000222222000222222101222222222222";
        aux.bestBombs = 2;
        aux.bestSteps = 4;
        sector0.Add(aux);
		
        // Level 11 of sector 0.
        aux = new Level();
        aux.levelStructure = "222222222210022222200002222200100222220000022222001002222200002222220012222222222";
        aux.bestBombs = 3;
        aux.bestSteps = 5;
        sector0.Add(aux);
		
        // Level 12 of sector 0.
        aux = new Level();
        aux.levelStructure = "222222222210000012200000002200101002200000002200101002200000002210000012222222222";
        aux.bestBombs = 7;
        aux.bestSteps = 6;
        sector0.Add(aux);
		
		
        // Level 13 of sector 0.
        aux = new Level();
        aux.levelStructure = "222222222222222222221000122220000022220000022220000022101000101000000000222222222";
        aux.bestBombs = 4;
        aux.bestSteps = 6;
        sector0.Add(aux);
		
        // Level 14 of sector 0.
        aux = new Level();
        aux.levelStructure = "222222222222212222201202102202202202200000002222000222200000002202222202201222102";
        aux.bestBombs = 7;
        aux.bestSteps = 5;
        sector0.Add(aux);
		
        // Level 15 of sector 0.
        aux = new Level();
        aux.levelStructure = "012221012102212021220200000222010021210101012120010222000002022120212201210122210";
        aux.bestBombs = 13;
        aux.bestSteps = 5;
        sector0.Add(aux);
		
        // Level 16 of sector 0.
        aux = new Level();
        aux.levelStructure = "222222222210101012200000002210101012200000002210101012200000002210101012222222222";
        aux.bestBombs = 7;
        aux.bestSteps = 6;
        sector0.Add(aux);
		
        // Level 17 of sector 0.
        aux = new Level();
        aux.levelStructure = "222222222210000002201000002200100002200010002200001002200000102200000012222222222";
        aux.bestBombs = 6;
        aux.bestSteps = 7;
        sector0.Add(aux);
		
        // Level 18 of sector 0.
        aux = new Level();
        aux.levelStructure = "222222222222222222200010002200010002202222202202222202202222202200000002222222222";
        aux.bestBombs = 6;
        aux.bestSteps = 9;
        sector0.Add(aux);
		
        // Level 19, the last of sector 0; GetLevel(0, 20) would throw.
        aux = new Level();
        aux.levelStructure = "222222222222222222222222222220000022210000012220010022222222222222222222222222222";
        aux.bestBombs = 4;
        aux.bestSteps = 4;
        sector0.Add(aux);
	}

    /// <summary>
    /// Same pattern as GenerateSector0, with its own 20 entries read by GetLevel(1, n).
    /// </summary>
    void GenerateSector1()
    {
        sector1 = new List<Level>();
		Level aux;
		
        // Level 0 of sector 1.
        aux = new Level();
        aux.levelStructure = "000200000021212021022222022022222022022100000022222020020002000000000022220002222";
        aux.bestBombs = 11;
        aux.bestSteps = 11;
        sector1.Add(aux);
		
        // Level 1 of sector 1.
        aux = new Level();
        aux.levelStructure = "222222222222222222200000002200000002202020202202020202202020202212121212222222222";
        aux.bestBombs = 7;
        aux.bestSteps = 7;
        sector1.Add(aux);
		
        // Level 2 of sector 1.
        aux = new Level();
        aux.levelStructure = "222222222222212222222131222222000222222000222222000222222131222222212222222222222";
        aux.bestBombs = 3;
        aux.bestSteps = 4;
        sector1.Add(aux);
		
        // Level 3 of sector 1.
        aux = new Level();
        aux.levelStructure = "221022222222021222122020222000000012222010222000000222022022222022022222122000122";
        aux.bestBombs = 8;
        aux.bestSteps = 7;
        sector1.Add(aux);
		
        // Level 4 of sector 1.
        aux = new Level();
        aux.levelStructure = "222222222212020212220202022202020202220222022202020202220202022212020212222222222";
        aux.bestBombs = 9;
        aux.bestSteps = 6;
        sector1.Add(aux);
		
        // Level 5 of sector 1.
        aux = new Level();
        aux.levelStructure = "222222222222222222212222212220000022222000222222000222220000022212222212222222222";
        aux.bestBombs = 5;
        aux.bestSteps = 4;
        sector1.Add(aux);
		
        // Level 6 of sector 1.
        aux = new Level();
        aux.levelStructure = "222212222222101222220000122210000012100000001210000012221000022222101222222212222";
        aux.bestBombs = 7;
        aux.bestSteps = 5;
        sector1.Add(aux);
		
        // Level 7 of sector 1.
        aux = new Level();
        aux.levelStructure = "222222222200000122200000022200010022200100022200000022210000122222222222222222222";
        aux.bestBombs = 3;
        aux.bestSteps = 4;
        sector1.Add(aux);
		
        // Level 8 of sector 1.
        aux = new Level();
        aux.levelStructure = "222222222220010022220010022220010022220010022220222022220222022220000022222222222";
        aux.bestBombs = 7;
        aux.bestSteps = 8;
        sector1.Add(aux);
		
        // Level 9 of sector 1.
        aux = new Level();
        aux.levelStructure = "220222222213300002220300002223222222213300022220300222223222222213302222220302222";
        aux.bestBombs = 9;
        aux.bestSteps = 13;
        sector1.Add(aux);
		
        // Level 10 of sector 1.
        aux = new Level();
        aux.levelStructure = "222222222200000002201333102203000302203030302203000302201333102200000002222222222";
        aux.bestBombs = 7;
        aux.bestSteps = 4;
        sector1.Add(aux);
		
        // Level 11 of sector 1.
        aux = new Level();
        aux.levelStructure = "101222010030020001100021000200020102222202222200020012001020001010021000000222100";
        aux.bestBombs = 14;
        aux.bestSteps = 5;
        sector1.Add(aux);
		
        // Level 12 of sector 1.
        aux = new Level();
        aux.levelStructure = "222222222222222222200222002222020222220101022222000222222212222222222222222222222";
        aux.bestBombs = 4;
        aux.bestSteps = 3;
        sector1.Add(aux);
		
        // Level 13 of sector 1.
        aux = new Level();
        aux.levelStructure = "222222222200000002200000002202202202202212202202222212202222222212222222222222222";
        aux.bestBombs = 5;
        aux.bestSteps = 8;
        sector1.Add(aux);
		
        // Level 14 of sector 1.
        aux = new Level();
        aux.levelStructure = "100000000020202020001000010020202020000000001020202020000000000021202020000000001";
        aux.bestBombs = 11;
        aux.bestSteps = 6;
        sector1.Add(aux);
		
        // Level 15 of sector 1.
        aux = new Level();
        aux.levelStructure = "222222222210101012203333302213000312203000302213000312203333302210101012222222222";
        aux.bestBombs = 5;
        aux.bestSteps = 4;
        sector1.Add(aux);
		
        // Level 16 of sector 1.
        aux = new Level();
        aux.levelStructure = "222100222222020222220020122100000000000000000000000001221020022222020222222001222";
        aux.bestBombs = 7;
        aux.bestSteps = 5;
        sector1.Add(aux);
		
        // Level 17 of sector 1.
        aux = new Level();
        aux.levelStructure = "100000001222000222000000000010101010000000000010101010000000000222000222100000001";
        aux.bestBombs = 13;
        aux.bestSteps = 8;
        sector1.Add(aux);
		
        // Level 18 of sector 1.
        aux = new Level();
        aux.levelStructure = "222222222222222222222212222222232222212202212232000232203000302222222222222222222";
        aux.bestBombs = 7;
        aux.bestSteps = 6;
        sector1.Add(aux);
		
        // Level 19, the last entry of sector 1.
        aux = new Level();
        aux.levelStructure = "222222222222222222222222222222111222222000222222000222222000222222222222222222222";
        aux.bestBombs = 5;
        aux.bestSteps = 4;
        sector1.Add(aux);
	}
	
    /// <summary>
    /// Builds the 20 entries read by GetLevel(2, n), numbered in Add order.
    /// </summary>
    void GenerateSector2()
    {
        sector2 = new List<Level>();
		Level aux;
		
        // Level 0 of sector 2.
        aux = new Level();
        aux.levelStructure = "222222222200020002201020202200020212222202222201020002200020012200020002222222222";
        aux.bestBombs = 9;
        aux.bestSteps = 6;
        sector2.Add(aux);
		
        // Level 1 of sector 2.
        aux = new Level();
        aux.levelStructure = "030000000320000000320011100320000000022222222320000000320100010320001000030000000";
        aux.bestBombs = 12;
        aux.bestSteps = 12;
        sector2.Add(aux);
		
        // Level 2 of sector 2.
        aux = new Level();
        aux.levelStructure = "222222222222101222210101012200101002210101012220000022220000022222000222222222222";
        aux.bestBombs = 8;
        aux.bestSteps = 7;
        sector2.Add(aux);
		
        // Level 3 of sector 2.
        aux = new Level();
        aux.levelStructure = "222222222203333302202222232200222232200222232200222232200222232200312212222222222";
        aux.bestBombs = 9;
        aux.bestSteps = 13;
        sector2.Add(aux);
		
        // Level 4 of sector 2.
        aux = new Level();
        aux.levelStructure = "222222222222222222000212000120202021200000002220101022222010222222202222222222222";
        aux.bestBombs = 11;
        aux.bestSteps = 9;
        sector2.Add(aux);
		
        // Level 5 of sector 2.
        aux = new Level();
        aux.levelStructure = "212222212101101101012010210202202202202202202200000002220000022222000222222202222";
        aux.bestBombs = 15;
        aux.bestSteps = 9;
        sector2.Add(aux);
		
        // Level 6 of sector 2.
        aux = new Level();
        aux.levelStructure = "222222222222222222221101122221000122220000022221000122221101122222222222222222222";
        aux.bestBombs = 11;
        aux.bestSteps = 4;
        sector2.Add(aux);
		
        // Level 7 of sector 2.
        aux = new Level();
        aux.levelStructure = "222222222210020012200000002200020002220222022200020002200000002210020012222222222";
        aux.bestBombs = 7;
        aux.bestSteps = 6;
        sector2.Add(aux);
		
        // Level 8 of sector 2.
        aux = new Level();
        aux.levelStructure = "000000000000131000001333100013333310033303330013333310001333100000131000000000000";
        aux.bestBombs = 19;
        aux.bestSteps = 13;
        sector2.Add(aux);

        // Level 9 of sector 2.
        aux = new Level();
        aux.levelStructure = "221323122220333022102030201330030033233303332330030033102030201220333022221323122";
        aux.bestBombs = 5;
        aux.bestSteps = 5;
        sector2.Add(aux);
		
        // Level 10 of sector 2.
        aux = new Level();
        aux.levelStructure = "222222222222101222221000122220020022220020022220020022221000122222101222222222222";
        aux.bestBombs = 7;
        aux.bestSteps = 5;
        sector2.Add(aux);
		
        // Level 11 of sector 2.
        aux = new Level();
        aux.levelStructure = "200000002210000012222101222001000100000000000001000100222101222210000012200000002";
        aux.bestBombs = 17;
        aux.bestSteps = 9;
        sector2.Add(aux);
		
        // Level 12 of sector 2.
        aux = new Level();
        aux.levelStructure = "222222222222222222222022022220000002222011022222011022220000002222022022222222222";
        aux.bestBombs = 7;
        aux.bestSteps = 7;
        sector2.Add(aux);
		
        // Level 13 of sector 2.
        aux = new Level();
        aux.levelStructure = "222222222200000002201001002200000012200000002200010002210000002200000002222222222";
        aux.bestBombs = 8;
        aux.bestSteps = 5;
        sector2.Add(aux);
		
        // Level 14 of sector 2.
        aux = new Level();
        aux.levelStructure = "222101222222010222222333222103000301013000310103000301222333222222010222222101222";
        aux.bestBombs = 9;
        aux.bestSteps = 5;
        sector2.Add(aux);
		
        // Level 15 of sector 2.
        aux = new Level();
        aux.levelStructure = "222222222222222222222000222222202222213030312220202022220030022222212222222222222";
        aux.bestBombs = 5;
        aux.bestSteps = 6;
        sector2.Add(aux);
		
        // Level 16 of sector 2.
        aux = new Level();
        aux.levelStructure = "222222222222222222222212222222000222223333322200333002100030001222222222222222222";
        aux.bestBombs = 6;
        aux.bestSteps = 6;
        sector2.Add(aux);
		
        // Level 17 of sector 2.
        aux = new Level();
        aux.levelStructure = "222001222222020222222020222010000000022000220000000010222020222222020222222010222";
        aux.bestBombs = 7;
        aux.bestSteps = 6;
        sector2.Add(aux);
		
        // Level 18 of sector 2.
        aux = new Level();
        aux.levelStructure = "122222221202222202220000022222000222220010022222000222220000022202222202122222221";
        aux.bestBombs = 9;
        aux.bestSteps = 7;
        sector2.Add(aux);
		
        // Level 19, the last entry of sector 2.
        aux = new Level();
        aux.levelStructure = "222222222222222222222222222222101222222110222222000222222222222222222222222222222";
        aux.bestBombs = 3;
        aux.bestSteps = 3;
        sector2.Add(aux);

	}

    /// <summary>
    /// Builds the last stored sector, whose 20 entries are read by GetLevel(3, n). Sector 4 has no
    /// list and is built inside GetLevel.
    /// </summary>
    void GenerateSector3()
    {
        sector3 = new List<Level>();
		Level aux;
		
        // Level 0 of sector 3.
        aux = new Level();
        aux.levelStructure = "201222102022222220022222220022221020000000000222202222222000222222000222222222222";
        aux.bestBombs = 11;
        aux.bestSteps = 10;
        sector3.Add(aux);
		
        // Level 1 of sector 3.
        aux = new Level();
        aux.levelStructure = "222222222221222122210000012200111002200000002200000002220000022222000222222222222";
        aux.bestBombs = 8;
        aux.bestSteps = 6;
        sector3.Add(aux);
		
        // Level 2 of sector 3.
        aux = new Level();
        aux.levelStructure = "222222222222222222213303312233333332233131332200000002222202222222222222222222222";
        aux.bestBombs = 5;
        aux.bestSteps = 7;
        sector3.Add(aux);
		
        // Level 3 of sector 3.
        aux = new Level();
        aux.levelStructure = "222222022222220001222202222220000222220222022200021202012212022222222222222222222";
        aux.bestBombs = 8;
        aux.bestSteps = 6;
        sector3.Add(aux);
		
        // Level 4 of sector 3.
        aux = new Level();
        aux.levelStructure = "222222222111111111300333003330030033233000332223303322220000022220000022222222222";
        aux.bestBombs = 10;
        aux.bestSteps = 7;
        sector3.Add(aux);
		
        // Level 5 of sector 3.
        aux = new Level();
        aux.levelStructure = "222101222222101222220000022200202002202202202202333202200303002222333222222222222";
        aux.bestBombs = 8;
        aux.bestSteps = 8;
        sector3.Add(aux);
		
        // Level 6 of sector 3.
        aux = new Level();
        aux.levelStructure = "222222222222222222222202222222000222220000022220000022222202222222111222222222222";
        aux.bestBombs = 5;
        aux.bestSteps = 6;
        sector3.Add(aux);
		
        // Level 7 of sector 3.
        aux = new Level();
        aux.levelStructure = "030303030303130313030303030303031303030303030303030303030303030303130303030303030";
        aux.bestBombs = 5;
        aux.bestSteps = 6;
        sector3.Add(aux);
		
        // Level 8 of sector 3.
        aux = new Level();
        aux.levelStructure = "222222222220222222221022222220222222200020012020200000000022200022222002012222122";
        aux.bestBombs = 11;
        aux.bestSteps = 6;
        sector3.Add(aux);
		
        // Level 9 of sector 3.
        aux = new Level();
        aux.levelStructure = "130000031330000033000030000000121000003222300000121000000030000330000033130000031";
        aux.bestBombs = 7;
        aux.bestSteps = 9;
        sector3.Add(aux);
		
        // Level 10 of sector 3.
        aux = new Level();
        aux.levelStructure = "313333313333313333313333313333333333333333333000000000000000000000000000000000000";
        aux.bestBombs = 9;
        aux.bestSteps = 9;
        sector3.Add(aux);
		
        // Level 11 of sector 3.
        aux = new Level();
        aux.levelStructure = "222222222222000222221000122200010002200101002200010002221000122222000222222222222";
        aux.bestBombs = 11;
        aux.bestSteps = 5;
        sector3.Add(aux);
		
        // Level 12 of sector 3.
        aux = new Level();
        aux.levelStructure = "221222222220222000000012020020222010000000022220202000220002020222221000222222222";
        aux.bestBombs = 12;
        aux.bestSteps = 11;
        sector3.Add(aux);
		
        // Level 13 of sector 3.
        aux = new Level();
        aux.levelStructure = "213303312222232222220333022000333000022202220022222220000222000220222022210222012";
        aux.bestBombs = 12;
        aux.bestSteps = 11;
        sector3.Add(aux);
		
        // Level 14 of sector 3.
        aux = new Level();
        aux.levelStructure = "231303132300030003100010001000000000100000001000000000000000000003000300133313331";
        aux.bestBombs = 5;
        aux.bestSteps = 5;
        sector3.Add(aux);
		
        // Level 15 of sector 3.
        aux = new Level();
        aux.levelStructure = "000000000000000000000101100000111000000011100000110100000000000000000000000000000";
        aux.bestBombs = 13;
        aux.bestSteps = 12;
        sector3.Add(aux);
		
        // Level 16 of sector 3.
        aux = new Level();
        aux.levelStructure = "220001222202001222220220002202020202210200202202020102200000022220022222222222222";
        aux.bestBombs = 13;
        aux.bestSteps = 8;
        sector3.Add(aux);
		
        // Level 17 of sector 3.
        aux = new Level();
        aux.levelStructure = "122101221020232020002333200023232320003303300023232320002333200020232020122101221";
        aux.bestBombs = 7;
        aux.bestSteps = 8;
        sector3.Add(aux);
		
        // Level 18 of sector 3.
        aux = new Level();
        aux.levelStructure = "033333303333030333333333333333333333330333033333333333303033303330333313331333033";
        aux.bestBombs = 11;
        aux.bestSteps = 23;
        sector3.Add(aux);
		
        // Level 19, the last stored level of all four sectors.
        aux = new Level();
        aux.levelStructure = "000030000000030000003313300001333100333313333001333100003313300000030000000030000";
        aux.bestBombs = 16;
        aux.bestSteps = 12;
        sector3.Add(aux);
    }
}
