/*
 * Builds fixed spawn tables of Entity rows in the constructor: one list per world for arcade play
 * in _entities, and one list per wave for survival play in _survivalEntities. The constructor
 * first gives every array slot an empty list. Init then fills the three world lists and
 * InitSurvival fills the thirty wave lists, so each fill method needs its allocation loop to have
 * run first. Each row holds a name, a scale range, a depth, start and end values, a maximum
 * frequency and a SpawnConfigManager config type. Both fill methods reuse one local Entity,
 * changing only the fields that differ before each Add, which works because Add stores a copy of
 * the struct. Nothing in this class reads the tables back; they stay in public fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EntitySpawnManager
{
    /// <summary>
    /// A value type, so List&lt;Entity&gt;.Add stores a copy and reading list[i] returns a copy. A
    /// stored row can only be changed by assigning a whole new Entity back to its index; writing
    /// list[i]._name directly does not compile. Every row built here has _minScale at or below
    /// _maxScale.
    /// </summary>
    public struct Entity
    {
        public String _name;
        /// <summary>
        /// Scale ranges used here run from 0.85 at the lowest to 4.5 at the highest. The widest
        /// range, 1.75 to 4.5, belongs to the hail and asteroid rows.
        /// </summary>
        public float _minScale;
        public float _maxScale;
        /// <summary>
        /// Values used here are 0.6 for hail and asteroids, and 0.0 for the None row and the happy
        /// cloud, sun and balloon rows. HunterCloud uses -0.75, GoldenEagle uses -0.9, and every
        /// other row uses -0.5.
        /// </summary>
        public float _depth;
        /// <summary>
        /// In the arcade tables, each world's start values add up to 100. Every survival row sets
        /// this to 0, so in survival only _endvalue differs from wave to wave.
        /// </summary>
        public int _startvalue;
        /// <summary>
        /// In the arcade tables, each world's end values also add up to 100. In survival the
        /// per-wave total varies.
        /// </summary>
        public int _endvalue;
        /// <summary>
        /// Only 1, 4 and 6 appear. Hail, asteroid, happy cloud and balloon rows use 4, the
        /// butterfly, moth and dragonfly rows use 6, and all other rows use 1.
        /// </summary>
        public int _maxFrequency;
        /// <summary>
        /// Bunch is used only for HailLOD and AsteroidLOD, and Linear for HappyCloudLOD,
        /// HappySunLOD and HappyBalloonLOD. Shape is used for the three insect rows, and None for
        /// every other row, including the row named None.
        /// </summary>
        public SpawnConfigManager.ESpawnConfigType _eConfigType;
    }

    /// <summary>
    /// Indexed by world, from 0 to numworlds - 1. Each list keeps rows in the order Init adds them,
    /// with the row named None at index 0 of every world.
    /// </summary>
    public List<Entity>[] _entities;
    /// <summary>
    /// Indexed by wave, from 0 to numwaves - 1. A wave's list holds only the rows InitSurvival adds
    /// to it, so row counts differ: 6 rows in wave 0, 14 in wave 27, and 9 in each of waves 28 and
    /// 29.
    /// </summary>
    public List<Entity>[] _survivalEntities;

    /// <summary>
    /// Set by its field initializer before the constructor body runs, so the array length is ready
    /// when it is allocated. Init writes to indices 0, 1 and 2 directly, so a value below 3 makes
    /// Init throw IndexOutOfRangeException. A value above 3 leaves the extra worlds as empty lists.
    /// </summary>
    private int numworlds = 3;
    /// <summary>
    /// InitSurvival writes to wave indices up to 29, so this must stay at 30 or more to avoid
    /// IndexOutOfRangeException. Any waves past 29 would stay empty.
    /// </summary>
    private int numwaves = 30;
    /// <summary>
    /// Allocation and filling are kept in strict pairs: the arcade slots get lists and then Init
    /// fills them, then the survival slots get lists and then InitSurvival fills them.
    /// </summary>
    public EntitySpawnManager()
    {

        //Arcade
        _entities = new List<Entity>[numworlds];
        // A new array of List<Entity> starts with every element null. Without this loop, Init's
        // first Add on _entities[0] would throw NullReferenceException.
        for(int i =0; i<_entities.Length; i++)
        {
            _entities[i] = new List<Entity>();
        }

        // Runs only after all three world lists exist, because it adds straight into each index.
        Init();

        //Survival
        _survivalEntities = new List<Entity>[numwaves];
        // Same reason as the arcade loop: InitSurvival adds into wave slots 0 to 29 without
        // checking for null.
        for (int i = 0; i < _survivalEntities.Length; i++)
        {
            _survivalEntities[i] = new List<Entity>();
        }

        // Touches only _survivalEntities, so its order against Init only matters in that each fill
        // must follow its own allocation loop.
        InitSurvival();


    }

    /// <summary>
    /// Sets every field of one local Entity, adds it to the worlds that get that row, then
    /// overwrites fields for the next row. Rows shared by all worlds are added with identical
    /// values, while the cloud rows near the end vary _endvalue per world or skip some worlds.
    /// Worked check for world 0: start values 4+5+5+35+28+14+9 = 100, and end values
    /// 9+5+12+3+3+3+33+20+8+1+3 = 100. Worlds 1 and 2 also reach 100 on both.
    /// </summary>
    private void Init()
    {
        // C# definite assignment needs every field of this struct local set before its first use
        // in Add. Any field added to Entity must be assigned in this first block, or Init will not
        // compile.
        Entity e;
        // The None row goes first into all three worlds with start 4, end 0 and config None, which
        // puts it at index 0 of each world list.
        e._name = "None";
        e._minScale = 1.0f;
        e._maxScale = 1.0f;
        e._startvalue = 4;
        e._endvalue = 0;
        e._depth = 0.0f;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.None;
        // Add stores a copy, so the field changes made to e for later rows leave this stored row
        // as it is.
        _entities[0].Add(e);
        _entities[1].Add(e);
        _entities[2].Add(e);


        //Storm World Entities
        //HailLOD
        e._name = "HailLOD";
        e._minScale = 1.75f;
        e._maxScale = 4.5f;
        // Hail and asteroid rows start at 5 and end at 0 in every world. They are the only rows
        // with a positive depth.
        e._startvalue = 5;
        e._endvalue = 0;
        e._depth = 0.6f;
        e._maxFrequency = 4;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.Bunch;
        _entities[0].Add(e);
        _entities[1].Add(e);
        _entities[2].Add(e);

        //AsteroidLOD
        e._name = "AsteroidLOD";
        e._minScale = 1.75f;
        e._maxScale = 4.5f;
        e._startvalue = 5;
        e._endvalue = 0;
        e._depth = 0.6f;
        e._maxFrequency = 4;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.Bunch;
        _entities[0].Add(e);
        _entities[1].Add(e);
        _entities[2].Add(e);
        //HappyCloudLOD
        e._name = "HappyCloudLOD";
        e._minScale = 1.0f;
        e._maxScale = 1.5f;
        // The three happy rows have the largest start values: 35 for cloud, 28 for sun and 14 for
        // balloon. Their end values are 9, 5 and 12, so the balloon falls least.
        e._startvalue = 35;
        e._endvalue = 9;
        e._depth = 0.0f;
        e._maxFrequency = 4;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.Linear;
        _entities[0].Add(e);
        _entities[1].Add(e);
        _entities[2].Add(e);

        //HappySunLOD
        e._name = "HappySunLOD";
        e._minScale = 1.25f;
        e._maxScale = 1.5f;
        e._startvalue = 28;
        e._endvalue = 5;
        e._depth = 0.0f;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.Linear;
        _entities[0].Add(e);
        _entities[1].Add(e);
        _entities[2].Add(e);

        //HappyBalloonLOD
        e._name = "HappyBalloonLOD";
        e._minScale = 0.85f;
        e._maxScale = 1.1f;
        e._startvalue = 14;
        e._endvalue = 12;
        e._depth = 0.0f;
        e._maxFrequency = 4;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.Linear;
        _entities[0].Add(e);
        _entities[1].Add(e);
        _entities[2].Add(e);

        //ButterflyLOD
        e._name = "ButterflyLOD";
        e._minScale = 0.9f;
        e._maxScale = 1.1f;
        // The butterfly, moth and dragonfly rows are identical apart from the name: start 0, end
        // 3, depth -0.5, maximum frequency 6 and Shape config.
        e._startvalue = 0;
        e._endvalue = 3;
        e._depth = -0.5f;
        e._maxFrequency = 6;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.Shape;
        _entities[0].Add(e);
        _entities[1].Add(e);
        _entities[2].Add(e);


        //MothLOD
        e._name = "MothLOD";
        e._minScale = 0.9f;
        e._maxScale = 1.1f;
        e._startvalue = 0;
        e._endvalue = 3;
        e._depth = -0.5f;
        e._maxFrequency = 6;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.Shape;
        _entities[0].Add(e);
        _entities[1].Add(e);
        _entities[2].Add(e);

        //DragonflyLOD
        e._name = "DragonflyLOD";
        e._minScale = 0.9f;
        e._maxScale = 1.1f;
        e._startvalue = 0;
        e._endvalue = 3;
        e._depth = -0.5f;
        e._maxFrequency = 6;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.Shape;
        _entities[0].Add(e);
        _entities[1].Add(e);
        _entities[2].Add(e);

        //GrumpyCloudLOD
        e._name = "GrumpyCloudLOD";
        e._minScale = 1.1f;
        e._maxScale = 1.3f;
        e._depth = -0.5f;
        e._startvalue = 9;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.None;

        // GrumpyCloud's end value shrinks across worlds, 33, 23 then 12. Each Add captures the
        // _endvalue assigned just before it, so each assignment must stay directly above its
        // world's Add.
        e._endvalue = 33;
        _entities[0].Add(e);

        e._endvalue = 23;
        _entities[1].Add(e);

        e._endvalue = 12;
        _entities[2].Add(e);

        //WindyCloudLOD
        e._name = "WindyCloudLOD";
        e._minScale = 0.85f;
        e._maxScale = 1.0f;
        e._depth = -0.5f;
        e._startvalue = 0;
        e._endvalue = 15;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.None;


        // World 0 gets 20 and world 2 gets 9. No WindyCloud row is added to world 1.
        e._endvalue = 20;
        _entities[0].Add(e);

        e._endvalue = 9;
        _entities[2].Add(e);

        //HunterCloudLOD
        e._name = "HunterCloudLOD";
        e._minScale = 1.0f;
        e._maxScale = 1.0f;
        e._startvalue = 0;
        e._depth = -0.75f;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.None;


        // HunterCloud is the only row at depth -0.75. Its end values are 8, 10 and 8 for worlds 0,
        // 1 and 2.
        e._endvalue = 8;
        _entities[0].Add(e);

        e._endvalue = 10;
        _entities[1].Add(e);

        e._endvalue = 8;
        _entities[2].Add(e);

        //ShooterCloudLOD
        e._name = "ShooterCloudLOD";
        e._minScale = 1.0f;
        e._maxScale = 1.2f;
        e._depth = -0.5f;
        e._startvalue = 0;
        e._endvalue = 18;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.None;


        // ShooterCloud appears only in worlds 1 and 2: 18 in world 1, then 10 in world 2 after
        // this reassignment.
        _entities[1].Add(e);

        e._endvalue = 10;
        _entities[2].Add(e);

        //SplitterCloudLOD
        e._name = "SplitterCloudLOD";
        e._minScale = 0.85f;
        e._maxScale = 1.1f;
        e._depth = -0.5f;
        e._startvalue = 0;
        e._endvalue = 10;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.None;


        // SplitterCloud appears only in worlds 1 and 2, both with end value 10.
        _entities[1].Add(e);
        _entities[2].Add(e);

        //MinerCloudLOD
        e._name = "MinerCloudLOD";
        e._minScale = 1.0f;
        e._maxScale = 1.0f;
        e._depth = -0.5f;
        e._startvalue = 0;
        e._endvalue = 12;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.None;


        // MinerCloud appears only in world 2, with end value 12.
        _entities[2].Add(e);


        //Golden Eagle Level
        //GoldenEagleLOD
        e._name = "GoldenEagleLOD";
        e._minScale = 1.0f;
        e._maxScale = 1.0f;
        e._startvalue = 0;
        // GoldenEagle goes into all three worlds with end value 1 and depth -0.9, the deepest
        // value in the file. It has no survival row.
        e._endvalue = 1;
        e._depth = -0.9f;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.None;
        _entities[0].Add(e);
        _entities[1].Add(e);
        _entities[2].Add(e);

        //Bratazo Level
        //BratazoEntityLOD
        e._name = "BratazoEntityLOD";
        e._minScale = 1.0f;
        e._maxScale = 1.0f;
        e._startvalue = 0;
        e._endvalue = 3;
        e._depth = -0.5f;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.None;
        // Bratazo ends at 3 in every world. Adding a row or changing any end value in Init moves
        // that world's end-value total away from 100.
        _entities[0].Add(e);
        _entities[1].Add(e);
        _entities[2].Add(e);
    }

    /// <summary>
    /// Fills the wave lists one entity at a time. Each block sets the shared fields once, then
    /// alternates between setting _endvalue and adding to a single wave. A row's value for wave n
    /// is therefore the _endvalue assignment directly above that wave's Add. Waves a block skips
    /// simply lack that row. Row order inside a wave list follows block order, and there are no
    /// survival rows for None or GoldenEagle.
    /// </summary>
    private void InitSurvival()
    {
        // As in Init, every field must be assigned before the first Add. Here _endvalue is first
        // set just before the wave 0 Add, which satisfies that rule.
        Entity e;

        //Storm World Entities
        //HailLOD
        e._name = "HailLOD";
        e._minScale = 1.75f;
        e._maxScale = 4.5f;
        // Every survival row uses start value 0.
        e._startvalue = 0;
        e._depth = 0.6f;
        e._maxFrequency = 4;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.Bunch;

        e._endvalue = 5;
        // A wave's _endvalue entries are not normalised. Wave 0 totals 100 (Hail 5 + Asteroid 5 +
        // HappyCloud 39 + HappySun 40 + Bratazo 1 + GrumpyCloud 10). Wave 8 totals 110 and wave 10
        // totals 95. Unlike the arcade tables, no fixed total holds across waves.
        _survivalEntities[0].Add(e);

        e._endvalue = 5;
        _survivalEntities[1].Add(e);

        e._endvalue = 5;
        _survivalEntities[2].Add(e);

        // Hail drops from 5 in waves 0 to 2 to 2 for waves 3 to 11, then to 1 for waves 12 to 27.
        // Waves 28 and 29 have no hail.
        e._endvalue = 2;
        _survivalEntities[3].Add(e);

        e._endvalue = 2;
        _survivalEntities[4].Add(e);

        e._endvalue = 2;
        _survivalEntities[5].Add(e);

        e._endvalue = 2;
        _survivalEntities[6].Add(e);

        e._endvalue = 2;
        _survivalEntities[7].Add(e);

        e._endvalue = 2;
        _survivalEntities[8].Add(e);

        e._endvalue = 2;
        _survivalEntities[9].Add(e);

        e._endvalue = 2;
        _survivalEntities[10].Add(e);

        e._endvalue = 2;
        _survivalEntities[11].Add(e);

        e._endvalue = 1;
        _survivalEntities[12].Add(e);

        e._endvalue = 1;
        _survivalEntities[13].Add(e);

        e._endvalue = 1;
        _survivalEntities[14].Add(e);

        e._endvalue = 1;
        _survivalEntities[15].Add(e);

        e._endvalue = 1;
        _survivalEntities[16].Add(e);

        e._endvalue = 1;
        _survivalEntities[17].Add(e);

        e._endvalue = 1;
        _survivalEntities[18].Add(e);

        e._endvalue = 1;
        _survivalEntities[19].Add(e);

        e._endvalue = 1;
        _survivalEntities[20].Add(e);

        e._endvalue = 1;
        _survivalEntities[21].Add(e);

        e._endvalue = 1;
        _survivalEntities[22].Add(e);

        e._endvalue = 1;
        _survivalEntities[23].Add(e);

        e._endvalue = 1;
        _survivalEntities[24].Add(e);

        e._endvalue = 1;
        _survivalEntities[25].Add(e);

        e._endvalue = 1;
        _survivalEntities[26].Add(e);

        e._endvalue = 1;
        _survivalEntities[27].Add(e);



        //AsteroidLOD
        e._name = "AsteroidLOD";
        e._minScale = 1.75f;
        e._maxScale = 4.5f;
        e._startvalue = 0;
        e._depth = 0.6f;
        e._maxFrequency = 4;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.Bunch;

        // AsteroidLOD repeats the hail schedule exactly: 5, then 2 from wave 3, then 1 from wave
        // 12, with the last row in wave 27.
        e._endvalue = 5;
        _survivalEntities[0].Add(e);

        e._endvalue = 5;
        _survivalEntities[1].Add(e);

        e._endvalue = 5;
        _survivalEntities[2].Add(e);

        e._endvalue = 2;
        _survivalEntities[3].Add(e);

        e._endvalue = 2;
        _survivalEntities[4].Add(e);

        e._endvalue = 2;
        _survivalEntities[5].Add(e);

        e._endvalue = 2;
        _survivalEntities[6].Add(e);

        e._endvalue = 2;
        _survivalEntities[7].Add(e);

        e._endvalue = 2;
        _survivalEntities[8].Add(e);

        e._endvalue = 2;
        _survivalEntities[9].Add(e);

        e._endvalue = 2;
        _survivalEntities[10].Add(e);

        e._endvalue = 2;
        _survivalEntities[11].Add(e);

        e._endvalue = 1;
        _survivalEntities[12].Add(e);

        e._endvalue = 1;
        _survivalEntities[13].Add(e);

        e._endvalue = 1;
        _survivalEntities[14].Add(e);

        e._endvalue = 1;
        _survivalEntities[15].Add(e);

        e._endvalue = 1;
        _survivalEntities[16].Add(e);

        e._endvalue = 1;
        _survivalEntities[17].Add(e);

        e._endvalue = 1;
        _survivalEntities[18].Add(e);

        e._endvalue = 1;
        _survivalEntities[19].Add(e);

        e._endvalue = 1;
        _survivalEntities[20].Add(e);

        e._endvalue = 1;
        _survivalEntities[21].Add(e);

        e._endvalue = 1;
        _survivalEntities[22].Add(e);

        e._endvalue = 1;
        _survivalEntities[23].Add(e);

        e._endvalue = 1;
        _survivalEntities[24].Add(e);

        e._endvalue = 1;
        _survivalEntities[25].Add(e);

        e._endvalue = 1;
        _survivalEntities[26].Add(e);

        e._endvalue = 1;
        _survivalEntities[27].Add(e);

        //HappyCloudLOD
        e._name = "HappyCloudLOD";
        e._minScale = 1.0f;
        e._maxScale = 1.5f;
        e._startvalue = 0;
        e._depth = 0.0f;
        e._maxFrequency = 4;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.Linear;

        // HappyCloud falls from 39 in wave 0 to 4 in waves 26 and 27, and is absent from waves 28
        // and 29. The fall is not steady: wave 10 rises to 20, and waves 12 and 13 to 19.
        e._endvalue = 39;
        _survivalEntities[0].Add(e);

        e._endvalue = 34;
        _survivalEntities[1].Add(e);

        e._endvalue = 29;
        _survivalEntities[2].Add(e);

        e._endvalue = 18;
        _survivalEntities[3].Add(e);

        e._endvalue = 18;
        _survivalEntities[4].Add(e);

        e._endvalue = 18;
        _survivalEntities[5].Add(e);

        e._endvalue = 18;
        _survivalEntities[6].Add(e);

        e._endvalue = 18;
        _survivalEntities[7].Add(e);

        e._endvalue = 18;
        _survivalEntities[8].Add(e);

        e._endvalue = 17;
        _survivalEntities[9].Add(e);

        e._endvalue = 20;
        _survivalEntities[10].Add(e);

        e._endvalue = 18;
        _survivalEntities[11].Add(e);

        e._endvalue = 19;
        _survivalEntities[12].Add(e);

        e._endvalue = 19;
        _survivalEntities[13].Add(e);

        e._endvalue = 17;
        _survivalEntities[14].Add(e);

        e._endvalue = 17;
        _survivalEntities[15].Add(e);

        e._endvalue = 14;
        _survivalEntities[16].Add(e);

        e._endvalue = 14;
        _survivalEntities[17].Add(e);

        e._endvalue = 14;
        _survivalEntities[18].Add(e);

        e._endvalue = 14;
        _survivalEntities[19].Add(e);

        e._endvalue = 11;
        _survivalEntities[20].Add(e);

        e._endvalue = 11;
        _survivalEntities[21].Add(e);

        e._endvalue = 11;
        _survivalEntities[22].Add(e);

        e._endvalue = 11;
        _survivalEntities[23].Add(e);

        e._endvalue = 9;
        _survivalEntities[24].Add(e);

        e._endvalue = 7;
        _survivalEntities[25].Add(e);

        e._endvalue = 4;
        _survivalEntities[26].Add(e);

        e._endvalue = 4;
        _survivalEntities[27].Add(e);

        //HappySunLOD
        e._name = "HappySunLOD";
        e._minScale = 1.25f;
        e._maxScale = 1.5f;
        e._startvalue = 0;
        e._depth = 0.0f;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.Linear;

        // HappySun starts at 40, the largest value in wave 0, and steps down to 35, 30, 24 and 20.
        // It then holds 15 for waves 5 to 8, 10 for waves 9 to 13, 8 for waves 14 to 19 and 5 for
        // waves 20 to 24.
        e._endvalue = 40;
        _survivalEntities[0].Add(e);

        e._endvalue = 35;
        _survivalEntities[1].Add(e);

        e._endvalue = 30;
        _survivalEntities[2].Add(e);

        e._endvalue = 24;
        _survivalEntities[3].Add(e);

        e._endvalue = 20;
        _survivalEntities[4].Add(e);

        e._endvalue = 15;
        _survivalEntities[5].Add(e);

        e._endvalue = 15;
        _survivalEntities[6].Add(e);

        e._endvalue = 15;
        _survivalEntities[7].Add(e);

        e._endvalue = 15;
        _survivalEntities[8].Add(e);

        e._endvalue = 10;
        _survivalEntities[9].Add(e);

        e._endvalue = 10;
        _survivalEntities[10].Add(e);

        e._endvalue = 10;
        _survivalEntities[11].Add(e);

        e._endvalue = 10;
        _survivalEntities[12].Add(e);

        e._endvalue = 10;
        _survivalEntities[13].Add(e);

        e._endvalue = 8;
        _survivalEntities[14].Add(e);

        e._endvalue = 8;
        _survivalEntities[15].Add(e);

        e._endvalue = 8;
        _survivalEntities[16].Add(e);

        e._endvalue = 8;
        _survivalEntities[17].Add(e);

        e._endvalue = 8;
        _survivalEntities[18].Add(e);

        e._endvalue = 8;
        _survivalEntities[19].Add(e);

        e._endvalue = 5;
        _survivalEntities[20].Add(e);

        e._endvalue = 5;
        _survivalEntities[21].Add(e);

        e._endvalue = 5;
        _survivalEntities[22].Add(e);

        e._endvalue = 5;
        _survivalEntities[23].Add(e);

        e._endvalue = 5;
        // Wave 24 holds the last HappySun row; waves 25 to 29 have none.
        _survivalEntities[24].Add(e);


        //HappyBalloonLOD
        e._name = "HappyBalloonLOD";
        e._minScale = 0.85f;
        e._maxScale = 1.1f;
        e._startvalue = 0;
        e._depth = 0.0f;
        e._maxFrequency = 4;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.Linear;

        // HappyBalloon has no rows in waves 0 to 2 and first appears in wave 3 at 13. It is the
        // only happy row that reaches waves 28 and 29.
        e._endvalue = 13;
        _survivalEntities[3].Add(e);

        e._endvalue = 17;
        _survivalEntities[4].Add(e);

        e._endvalue = 17;
        _survivalEntities[5].Add(e);

        e._endvalue = 17;
        _survivalEntities[6].Add(e);

        e._endvalue = 17;
        _survivalEntities[7].Add(e);

        e._endvalue = 17;
        _survivalEntities[8].Add(e);

        e._endvalue = 16;
        _survivalEntities[9].Add(e);

        e._endvalue = 17;
        _survivalEntities[10].Add(e);

        e._endvalue = 18;
        _survivalEntities[11].Add(e);

        e._endvalue = 19;
        _survivalEntities[12].Add(e);

        e._endvalue = 19;
        _survivalEntities[13].Add(e);

        e._endvalue = 16;
        _survivalEntities[14].Add(e);

        e._endvalue = 16;
        _survivalEntities[15].Add(e);

        e._endvalue = 14;
        _survivalEntities[16].Add(e);

        e._endvalue = 14;
        _survivalEntities[17].Add(e);

        e._endvalue = 14;
        _survivalEntities[18].Add(e);

        e._endvalue = 14;
        _survivalEntities[19].Add(e);

        e._endvalue = 12;
        _survivalEntities[20].Add(e);

        e._endvalue = 12;
        _survivalEntities[21].Add(e);

        e._endvalue = 12;
        _survivalEntities[22].Add(e);

        e._endvalue = 12;
        _survivalEntities[23].Add(e);

        e._endvalue = 12;
        _survivalEntities[24].Add(e);

        e._endvalue = 11;
        _survivalEntities[25].Add(e);

        e._endvalue = 9;
        _survivalEntities[26].Add(e);

        e._endvalue = 7;
        _survivalEntities[27].Add(e);

        e._endvalue = 8;
        // Wave 28 rises to 8 after 7 in wave 27, before the final 3 in wave 29.
        _survivalEntities[28].Add(e);

        e._endvalue = 3;
        _survivalEntities[29].Add(e);

        //ButterflyLOD
        e._name = "ButterflyLOD";
        e._minScale = 0.9f;
        e._maxScale = 1.1f;
        e._startvalue = 0;
        e._depth = -0.5f;
        e._maxFrequency = 6;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.Shape;

        // The insect rows run from wave 10 to wave 29. They hold 2 for waves 10 to 19, 3 for waves
        // 20 to 23, 2 for wave 24, 3 for waves 25 and 26, then 2 for waves 27 to 29.
        e._endvalue = 2;
        _survivalEntities[10].Add(e);

        e._endvalue = 2;
        _survivalEntities[11].Add(e);

        e._endvalue = 2;
        _survivalEntities[12].Add(e);

        e._endvalue = 2;
        _survivalEntities[13].Add(e);

        e._endvalue = 2;
        _survivalEntities[14].Add(e);

        e._endvalue = 2;
        _survivalEntities[15].Add(e);

        e._endvalue = 2;
        _survivalEntities[16].Add(e);

        e._endvalue = 2;
        _survivalEntities[17].Add(e);

        e._endvalue = 2;
        _survivalEntities[18].Add(e);

        e._endvalue = 2;
        _survivalEntities[19].Add(e);

        e._endvalue = 3;
        _survivalEntities[20].Add(e);

        e._endvalue = 3;
        _survivalEntities[21].Add(e);

        e._endvalue = 3;
        _survivalEntities[22].Add(e);

        e._endvalue = 3;
        _survivalEntities[23].Add(e);

        e._endvalue = 2;
        _survivalEntities[24].Add(e);

        e._endvalue = 3;
        _survivalEntities[25].Add(e);

        e._endvalue = 3;
        _survivalEntities[26].Add(e);

        e._endvalue = 2;
        _survivalEntities[27].Add(e);

        e._endvalue = 2;
        _survivalEntities[28].Add(e);

        e._endvalue = 2;
        _survivalEntities[29].Add(e);

        //MothLOD
        e._name = "MothLOD";
        e._minScale = 0.9f;
        e._maxScale = 1.1f;
        e._startvalue = 0;
        e._depth = -0.5f;
        e._maxFrequency = 6;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.Shape;

        // MothLOD uses exactly the same per-wave values as ButterflyLOD, wave for wave.
        e._endvalue = 2;
        _survivalEntities[10].Add(e);

        e._endvalue = 2;
        _survivalEntities[11].Add(e);

        e._endvalue = 2;
        _survivalEntities[12].Add(e);

        e._endvalue = 2;
        _survivalEntities[13].Add(e);

        e._endvalue = 2;
        _survivalEntities[14].Add(e);

        e._endvalue = 2;
        _survivalEntities[15].Add(e);

        e._endvalue = 2;
        _survivalEntities[16].Add(e);

        e._endvalue = 2;
        _survivalEntities[17].Add(e);

        e._endvalue = 2;
        _survivalEntities[18].Add(e);

        e._endvalue = 2;
        _survivalEntities[19].Add(e);

        e._endvalue = 3;
        _survivalEntities[20].Add(e);

        e._endvalue = 3;
        _survivalEntities[21].Add(e);

        e._endvalue = 3;
        _survivalEntities[22].Add(e);

        e._endvalue = 3;
        _survivalEntities[23].Add(e);

        e._endvalue = 2;
        _survivalEntities[24].Add(e);

        e._endvalue = 3;
        _survivalEntities[25].Add(e);

        e._endvalue = 3;
        _survivalEntities[26].Add(e);

        e._endvalue = 2;
        _survivalEntities[27].Add(e);

        e._endvalue = 2;
        _survivalEntities[28].Add(e);

        e._endvalue = 2;
        _survivalEntities[29].Add(e);
        //DragonflyLOD
        e._name = "DragonflyLOD";
        e._minScale = 0.9f;
        e._maxScale = 1.1f;
        e._startvalue = 0;
        e._depth = -0.5f;
        e._maxFrequency = 6;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.Shape;

        // DragonflyLOD also copies the butterfly schedule, so each wave from 10 on holds three
        // insect rows with equal end values.
        e._endvalue = 2;
        _survivalEntities[10].Add(e);

        e._endvalue = 2;
        _survivalEntities[11].Add(e);

        e._endvalue = 2;
        _survivalEntities[12].Add(e);

        e._endvalue = 2;
        _survivalEntities[13].Add(e);

        e._endvalue = 2;
        _survivalEntities[14].Add(e);

        e._endvalue = 2;
        _survivalEntities[15].Add(e);

        e._endvalue = 2;
        _survivalEntities[16].Add(e);

        e._endvalue = 2;
        _survivalEntities[17].Add(e);

        e._endvalue = 2;
        _survivalEntities[18].Add(e);

        e._endvalue = 2;
        _survivalEntities[19].Add(e);

        e._endvalue = 3;
        _survivalEntities[20].Add(e);

        e._endvalue = 3;
        _survivalEntities[21].Add(e);

        e._endvalue = 3;
        _survivalEntities[22].Add(e);

        e._endvalue = 3;
        _survivalEntities[23].Add(e);

        e._endvalue = 2;
        _survivalEntities[24].Add(e);

        e._endvalue = 3;
        _survivalEntities[25].Add(e);

        e._endvalue = 3;
        _survivalEntities[26].Add(e);

        e._endvalue = 2;
        _survivalEntities[27].Add(e);

        e._endvalue = 2;
        _survivalEntities[28].Add(e);

        e._endvalue = 2;
        _survivalEntities[29].Add(e);

        //BratazoEntityLOD
        e._name = "BratazoEntityLOD";
        e._minScale = 1.0f;
        e._maxScale = 1.0f;
        e._startvalue = 0;
        e._depth = -0.5f;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.None;

        // Nothing changes e between the Adds below, so this single assignment serves every Bratazo
        // row.
        e._endvalue = 1;

        // Bratazo gets end value 1 in waves 0 to 27. Waves 28 and 29 have no Bratazo row.
        _survivalEntities[0].Add(e);
        _survivalEntities[1].Add(e);
        _survivalEntities[2].Add(e);
        _survivalEntities[3].Add(e);
        _survivalEntities[4].Add(e);
        _survivalEntities[5].Add(e);
        _survivalEntities[6].Add(e);
        _survivalEntities[7].Add(e);
        _survivalEntities[8].Add(e);
        _survivalEntities[9].Add(e);
        _survivalEntities[10].Add(e);
        _survivalEntities[11].Add(e);
        _survivalEntities[12].Add(e);
        _survivalEntities[13].Add(e);
        _survivalEntities[14].Add(e);
        _survivalEntities[15].Add(e);
        _survivalEntities[16].Add(e);
        _survivalEntities[17].Add(e);
        _survivalEntities[18].Add(e);
        _survivalEntities[19].Add(e);
        _survivalEntities[20].Add(e);
        _survivalEntities[21].Add(e);
        _survivalEntities[22].Add(e);
        _survivalEntities[23].Add(e);
        _survivalEntities[24].Add(e);
        _survivalEntities[25].Add(e);
        _survivalEntities[26].Add(e);
        _survivalEntities[27].Add(e);

        //GrumpyCloudLOD
        e._name = "GrumpyCloudLOD";
        e._minScale = 1.1f;
        e._maxScale = 1.3f;
        e._startvalue = 0;
        e._depth = -0.5f;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.None;


        // GrumpyCloud runs from wave 0 to 27: 10, 10, 20, 15, 15, then 20 for waves 5 to 7 and 15
        // for waves 8 to 15. After that it holds 14 for waves 16 to 19, takes 10 and 12 in waves
        // 20 and 21, and ends at 5 for waves 22 to 27.
        e._endvalue = 10;
        _survivalEntities[0].Add(e);

        e._endvalue = 10;
        _survivalEntities[1].Add(e);

        e._endvalue = 20;
        _survivalEntities[2].Add(e);

        e._endvalue = 15;
        _survivalEntities[3].Add(e);

        e._endvalue = 15;
        _survivalEntities[4].Add(e);

        e._endvalue = 20;
        _survivalEntities[5].Add(e);

        e._endvalue = 20;
        _survivalEntities[6].Add(e);

        e._endvalue = 20;
        _survivalEntities[7].Add(e);

        e._endvalue = 15;
        _survivalEntities[8].Add(e);

        e._endvalue = 15;
        _survivalEntities[9].Add(e);

        e._endvalue = 15;
        _survivalEntities[10].Add(e);

        e._endvalue = 15;
        _survivalEntities[11].Add(e);

        e._endvalue = 15;
        _survivalEntities[12].Add(e);

        e._endvalue = 15;
        _survivalEntities[13].Add(e);

        e._endvalue = 15;
        _survivalEntities[14].Add(e);

        e._endvalue = 15;
        _survivalEntities[15].Add(e);

        e._endvalue = 14;
        _survivalEntities[16].Add(e);

        e._endvalue = 14;
        _survivalEntities[17].Add(e);

        e._endvalue = 14;
        _survivalEntities[18].Add(e);

        e._endvalue = 14;
        _survivalEntities[19].Add(e);

        e._endvalue = 10;
        _survivalEntities[20].Add(e);

        e._endvalue = 12;
        _survivalEntities[21].Add(e);

        e._endvalue = 5;
        _survivalEntities[22].Add(e);

        e._endvalue = 5;
        _survivalEntities[23].Add(e);

        e._endvalue = 5;
        _survivalEntities[24].Add(e);

        e._endvalue = 5;
        _survivalEntities[25].Add(e);

        e._endvalue = 5;
        _survivalEntities[26].Add(e);

        e._endvalue = 5;
        _survivalEntities[27].Add(e);
        
        //WindyCloudLOD
        e._name = "WindyCloudLOD";
        e._minScale = 0.85f;
        e._maxScale = 1.0f;
        e._startvalue = 0;
        e._depth = -0.5f;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.None;


        // WindyCloud skips wave 0 and runs from wave 1 to 29. It starts at 10 and rises to 20 for
        // waves 3 to 7.
        e._endvalue = 10;
        _survivalEntities[1].Add(e);

        e._endvalue = 10;
        _survivalEntities[2].Add(e);

        e._endvalue = 20;
        _survivalEntities[3].Add(e);

        e._endvalue = 20;
        _survivalEntities[4].Add(e);

        e._endvalue = 20;
        _survivalEntities[5].Add(e);

        e._endvalue = 20;
        _survivalEntities[6].Add(e);

        e._endvalue = 20;
        _survivalEntities[7].Add(e);

        // Waves 8 and 9 hold its peak of 25 before it falls back to 10 at wave 10.
        e._endvalue = 25;
        _survivalEntities[8].Add(e);

        e._endvalue = 25;
        _survivalEntities[9].Add(e);

        e._endvalue = 10;
        _survivalEntities[10].Add(e);

        e._endvalue = 10;
        _survivalEntities[11].Add(e);

        e._endvalue = 10;
        _survivalEntities[12].Add(e);

        e._endvalue = 10;
        _survivalEntities[13].Add(e);

        e._endvalue = 10;
        _survivalEntities[14].Add(e);

        e._endvalue = 10;
        _survivalEntities[15].Add(e);

        e._endvalue = 10;
        _survivalEntities[16].Add(e);

        e._endvalue = 10;
        _survivalEntities[17].Add(e);

        e._endvalue = 10;
        _survivalEntities[18].Add(e);

        e._endvalue = 10;
        _survivalEntities[19].Add(e);

        // From wave 20 it moves among 13, 15 and 10, and drops to 5 in wave 29.
        e._endvalue = 13;
        _survivalEntities[20].Add(e);

        e._endvalue = 15;
        _survivalEntities[21].Add(e);

        e._endvalue = 15;
        _survivalEntities[22].Add(e);

        e._endvalue = 15;
        _survivalEntities[23].Add(e);

        e._endvalue = 10;
        _survivalEntities[24].Add(e);

        e._endvalue = 10;
        _survivalEntities[25].Add(e);

        e._endvalue = 15;
        _survivalEntities[26].Add(e);

        e._endvalue = 15;
        _survivalEntities[27].Add(e);

        e._endvalue = 10;
        _survivalEntities[28].Add(e);

        e._endvalue = 5;
        _survivalEntities[29].Add(e);

        //HunterCloudLOD
        e._name = "HunterCloudLOD";
        e._minScale = 1.0f;
        e._maxScale = 1.0f;
        e._startvalue = 0;
        e._depth = -0.75f;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.None;


        // HunterCloud starts at wave 3 with 5 and stays at 5 through wave 23, except for 10 in
        // waves 9, 14 and 19.
        e._endvalue = 5;
        _survivalEntities[3].Add(e);

        e._endvalue = 5;
        _survivalEntities[4].Add(e);

        e._endvalue = 5;
        _survivalEntities[5].Add(e);

        e._endvalue = 5;
        _survivalEntities[6].Add(e);

        e._endvalue = 5;
        _survivalEntities[7].Add(e);

        e._endvalue = 5;
        _survivalEntities[8].Add(e);

        e._endvalue = 10;
        _survivalEntities[9].Add(e);

        e._endvalue = 5;
        _survivalEntities[10].Add(e);

        e._endvalue = 5;
        _survivalEntities[11].Add(e);

        e._endvalue = 5;
        _survivalEntities[12].Add(e);

        e._endvalue = 5;
        _survivalEntities[13].Add(e);

        e._endvalue = 10;
        _survivalEntities[14].Add(e);

        e._endvalue = 5;
        _survivalEntities[15].Add(e);

        e._endvalue = 5;
        _survivalEntities[16].Add(e);

        e._endvalue = 5;
        _survivalEntities[17].Add(e);

        e._endvalue = 5;
        _survivalEntities[18].Add(e);

        e._endvalue = 10;
        _survivalEntities[19].Add(e);

        e._endvalue = 5;
        _survivalEntities[20].Add(e);

        e._endvalue = 5;
        _survivalEntities[21].Add(e);

        e._endvalue = 5;
        _survivalEntities[22].Add(e);

        e._endvalue = 5;
        _survivalEntities[23].Add(e);
        
        // From wave 24 it climbs unevenly: 12, 15, 10, 15, 20, and 30 in wave 29, where it ties
        // SplitterCloud for the largest value.
        e._endvalue = 12;
        _survivalEntities[24].Add(e);

        e._endvalue = 15;
        _survivalEntities[25].Add(e);

        e._endvalue = 10;
        _survivalEntities[26].Add(e);

        e._endvalue = 15;
        _survivalEntities[27].Add(e);

        e._endvalue = 20;
        _survivalEntities[28].Add(e);

        e._endvalue = 30;
        _survivalEntities[29].Add(e);

        //ShooterCloudLOD
        e._name = "ShooterCloudLOD";
        e._minScale = 1.0f;
        e._maxScale = 1.2f;
        e._startvalue = 0;
        e._endvalue = 0;
        e._depth = -0.5f;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.None;


        // ShooterCloud starts in wave 8 at 10, drops to 2 for waves 9 and 10, then holds 15 for
        // waves 11 to 15.
        e._endvalue = 10;
        _survivalEntities[8].Add(e);

        e._endvalue = 2;
        _survivalEntities[9].Add(e);

        e._endvalue = 2;
        _survivalEntities[10].Add(e);

        e._endvalue = 15;
        _survivalEntities[11].Add(e);

        e._endvalue = 15;
        _survivalEntities[12].Add(e);

        e._endvalue = 15;
        _survivalEntities[13].Add(e);

        e._endvalue = 15;
        _survivalEntities[14].Add(e);

        e._endvalue = 15;
        _survivalEntities[15].Add(e);

        // It holds 14 for waves 16 to 20 and 15 for waves 21 to 23. It then takes 10, 10, 15, 15,
        // 10 and 5 for waves 24 to 29.
        e._endvalue = 14;
        _survivalEntities[16].Add(e);

        e._endvalue = 14;
        _survivalEntities[17].Add(e);

        e._endvalue = 14;
        _survivalEntities[18].Add(e);

        e._endvalue = 14;
        _survivalEntities[19].Add(e);

        e._endvalue = 14;
        _survivalEntities[20].Add(e);

        e._endvalue = 15;
        _survivalEntities[21].Add(e);

        e._endvalue = 15;
        _survivalEntities[22].Add(e);

        e._endvalue = 15;
        _survivalEntities[23].Add(e);

        e._endvalue = 10;
        _survivalEntities[24].Add(e);

        e._endvalue = 10;
        _survivalEntities[25].Add(e);

        e._endvalue = 15;
        _survivalEntities[26].Add(e);

        e._endvalue = 15;
        _survivalEntities[27].Add(e);

        e._endvalue = 10;
        _survivalEntities[28].Add(e);

        e._endvalue = 5;
        _survivalEntities[29].Add(e);


        //SplitterCloudLOD
        e._name = "SplitterCloudLOD";
        e._minScale = 0.85f;
        e._maxScale = 1.1f;
        e._startvalue = 0;
        e._depth = -0.5f;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.None;


        // SplitterCloud enters at wave 10 with 5, drops to 1 for waves 11 to 15 and 2 for waves 16
        // to 20, then holds 5 for waves 21 to 23.
        e._endvalue = 5;
        _survivalEntities[10].Add(e);

        e._endvalue = 1;
        _survivalEntities[11].Add(e);

        e._endvalue = 1;
        _survivalEntities[12].Add(e);

        e._endvalue = 1;
        _survivalEntities[13].Add(e);

        e._endvalue = 1;
        _survivalEntities[14].Add(e);

        e._endvalue = 1;
        _survivalEntities[15].Add(e);

        e._endvalue = 2;
        _survivalEntities[16].Add(e);

        e._endvalue = 2;
        _survivalEntities[17].Add(e);

        e._endvalue = 2;
        _survivalEntities[18].Add(e);
        
        e._endvalue = 2;
        _survivalEntities[19].Add(e);

        e._endvalue = 2;
        _survivalEntities[20].Add(e);

        e._endvalue = 5;
        _survivalEntities[21].Add(e);

        e._endvalue = 5;
        _survivalEntities[22].Add(e);

        e._endvalue = 5;
        _survivalEntities[23].Add(e);

        // From wave 24 it grows to 12, holds 15 for waves 25 to 27, then reaches 20 and 30 in the
        // last two waves.
        e._endvalue = 12;
        _survivalEntities[24].Add(e);

        e._endvalue = 15;
        _survivalEntities[25].Add(e);

        e._endvalue = 15;
        _survivalEntities[26].Add(e);

        e._endvalue = 15;
        _survivalEntities[27].Add(e);

        e._endvalue = 20;
        _survivalEntities[28].Add(e);

        e._endvalue = 30;
        _survivalEntities[29].Add(e);

        //MinerCloudLOD
        e._name = "MinerCloudLOD";
        e._minScale = 1.0f;
        e._maxScale = 1.0f;
        e._startvalue = 0;
        e._depth = -0.5f;
        e._maxFrequency = 1;
        e._eConfigType = SpawnConfigManager.ESpawnConfigType.None;


        // MinerCloud is the last row to appear, starting at wave 15 with 5. It rises to 10 for
        // waves 16 to 19, 15 for waves 20 to 27, and 20 in waves 28 and 29.
        e._endvalue = 5;
        _survivalEntities[15].Add(e);

        e._endvalue = 10;
        _survivalEntities[16].Add(e);

        e._endvalue = 10;
        _survivalEntities[17].Add(e);

        e._endvalue = 10;
        _survivalEntities[18].Add(e);

        e._endvalue = 10;
        _survivalEntities[19].Add(e);

        e._endvalue = 15;
        _survivalEntities[20].Add(e);

        e._endvalue = 15;
        _survivalEntities[21].Add(e);

        e._endvalue = 15;
        _survivalEntities[22].Add(e);

        e._endvalue = 15;
        _survivalEntities[23].Add(e);

        e._endvalue = 15;
        _survivalEntities[24].Add(e);

        e._endvalue = 15;
        _survivalEntities[25].Add(e);

        e._endvalue = 15;
        _survivalEntities[26].Add(e);

        e._endvalue = 15;
        _survivalEntities[27].Add(e);

        e._endvalue = 20;
        _survivalEntities[28].Add(e);

        // Wave 28 totals 94: balloon 8, three insects at 2 each, windy 10, hunter 20, shooter 10,
        // splitter 20 and miner 20. Wave 29 totals 99: balloon 3, three insects at 2 each, windy
        // 5, hunter 30, shooter 5, splitter 30 and miner 20.
        e._endvalue = 20;
        _survivalEntities[29].Add(e);
    }
}
