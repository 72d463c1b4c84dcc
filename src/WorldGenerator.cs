/*
 * Builds a level at startup: Awake loads prefabs into the shared static WorldResources, makes one
 * RoomConfig per room from GameManager's room count, then spawns a sky layer and a vertical stack
 * of room generators. InitRoomConfigs must run before GenerateRooms, because the room array is
 * sized from the config list and each room is built from the config at its index. Each room
 * becomes a child of this object and also receives the total room count.
 */
using UnityEngine;
using System.Collections.Generic;
public class WorldGenerator : MonoBehaviour {
    
    public class WorldResources {
        public GameObject _RoomGeneratorPF;
        public GameObject _WallPF;
        public GameObject _SpawnPF;
        public GameObject _LauncherPF;
        public GameObject _TeleporterPF;
        public GameObject _GatePF;
        public GameObject _GridCellPF;
        public GameObject[] _skys;
        public WorldResources( )
        {
            _RoomGeneratorPF = Resources.Load( "RoomGeneratorPF" ) as GameObject;
            _WallPF = Resources.Load( "WallFramePF" ) as GameObject;
            _SpawnPF = Resources.Load( "SpawnPF" ) as GameObject;
            _LauncherPF = Resources.Load( "LauncherPF" ) as GameObject;
            _TeleporterPF = Resources.Load( "TeleportPointPF" ) as GameObject;
            _GatePF = Resources.Load( "GatePF" ) as GameObject;
            _GridCellPF = Resources.Load( "GridCellsPF" ) as GameObject;
            // Six sky layers are loaded, SkyLayer0 through SkyLayer5, so any sky index used in
            // GenerateBackground must be 0 to 5.
            _skys = new GameObject[6];
            
            for ( int i = 0; i < _skys.Length;i++ )
            {
                _skys[i] = Resources.Load( "SkyLayers/SkyLayer" + i ) as GameObject;
            }

            
        }
    }
    /// <summary>
    /// Static, so it is shared by all instances and replaced whenever any WorldGenerator runs
    /// Awake.
    /// </summary>
    public static WorldResources _WorldResources;

    float _RoomDistance = 80f;
    float _defaultWidth = 90f;
    float _defaultHeight = 70f;

    public struct RoomConfig {
        public int _GridDimension;
        public float _width;
        public float _height;
        public int _levelIndex;
        public bool _IsFinalRoom;
    }

    public List<RoomConfig> _roomConfigs;
    public GameObject[] _rooms;

    void Awake( ) {
        _WorldResources = new WorldResources();

        InitRoomConfigs( );
        GenerateWorld( );
    }

    void GenerateWorld( ) {

        GenerateBackground( );

        GenerateRooms( );
    }
    void InitRoomConfigs( ) {
        _roomConfigs = new List<RoomConfig>( );
        for ( int i = 0 ; i < GameManager._instance.NumberOfRooms ; i++ ) {
            RoomConfig config;
            // Grid size stays between 6 and 8: rooms 0 to 6 get 6, room 7 gets 7, and room 8
            // onward gets 8.
            config._GridDimension = Mathf.Clamp( i, 6, 8 );
            config._width = _defaultWidth;
            config._height = _defaultHeight;
            config._levelIndex = i;
            // Only the last room, index NumberOfRooms - 1, is flagged final; with 5 rooms that is
            // index 4.
            if ( i == GameManager._instance.NumberOfRooms - 1 ) {
                config._IsFinalRoom = true;
            }
            else {
                config._IsFinalRoom = false;
            }
            _roomConfigs.Add( config );
        }
    }
    void GenerateBackground( ) {
        // Game modes other than Star and Survival spawn no sky.
        if ( GameManager._instance._eCurrentGameMode == GameManager.EGameMode.Star ) {
            GameObject.Instantiate( _WorldResources._skys[GameManager._instance.worldindex] );
        }

        if ( GameManager._instance._eCurrentGameMode == GameManager.EGameMode.Survival ) {
            GameObject.Instantiate( _WorldResources._skys[GameManager._instance._activeGameMode.GetSkyIndex] );
        }
    }

    void GenerateRooms( ) {
        _rooms = new GameObject[_roomConfigs.Count];
        for ( int i = 0 ; i < _rooms.Length ; i++ ) {
            // Each room sits _RoomDistance further down along this object's up axis, so room 2 is
            // 160 units below this object.
            _rooms[i] = Instantiate( _WorldResources._RoomGeneratorPF, transform.position + transform.up * ( -i * _RoomDistance ), Quaternion.identity ) as GameObject;
            _rooms[i].transform.parent = this.transform;
            RoomGenerator gen = _rooms[i].GetComponent<RoomGenerator>( );
            // A prefab without a RoomGenerator is still placed but left unbuilt.
            if ( gen != null ) {
                gen.GenerateRoom( _roomConfigs[i]._GridDimension, _roomConfigs[i]._width, _roomConfigs[i]._height, _roomConfigs[i]._levelIndex , _roomConfigs[i]._IsFinalRoom, GameManager._instance.NumberOfRooms );
            }
        }
    }
}
