using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds one room: its wall frame, a grid of cells each filled from the spawn tables or left
/// open, the launcher in the first room and the teleporter in the last.
/// </summary>
public class RoomGenerator : MonoBehaviour
{
    // The spawn tables are the same for every room, so they are built once.
    private static EntitySpawnManager _spawnManager = new EntitySpawnManager();

    private List<GridCell> _openList = new List<GridCell>();
    public List<GridCell> GetOpenList { get { return _openList; } }

    /// <summary>
    /// Each row of the table is weighted by its _startvalue moved linearly toward its _endvalue
    /// as levelIndex goes from 0 to numRooms - 1. A cell that draws "None" stays open.
    /// </summary>
    public void GenerateRoom(int gridDimension, float width, float height, int levelIndex, bool isFinalRoom, int numRooms)
    {
        Transform roomTransform = transform;
        Vector3 roomPos = roomTransform.position;

        Instantiate(WorldGenerator._WorldResources._WallPF, roomPos, Quaternion.identity).transform.parent = roomTransform;

        List<EntitySpawnManager.Entity> table;
        if (GameManager._instance._eCurrentGameMode == GameManager.EGameMode.Survival)
        {
            table = _spawnManager._survivalEntities[GameManager._instance._activeGameMode.GetWaveIndex];
        }
        else
        {
            table = _spawnManager._entities[GameManager._instance.worldindex];
        }

        float progress = (numRooms > 1) ? (float)levelIndex / (numRooms - 1) : 0f;
        float[] weights = new float[table.Count];
        float totalWeight = 0f;
        for (int i = 0; i < table.Count; i++)
        {
            weights[i] = Mathf.Lerp(table[i]._startvalue, table[i]._endvalue, progress);
            totalWeight += weights[i];
        }

        float cellWidth = width / gridDimension;
        float cellHeight = height / gridDimension;
        for (int x = 0; x < gridDimension; x++)
        {
            for (int y = 0; y < gridDimension; y++)
            {
                Vector3 cellPos = roomPos + new Vector3(-width * 0.5f + (x + 0.5f) * cellWidth, -height * 0.5f + (y + 0.5f) * cellHeight, 0f);
                Instantiate(WorldGenerator._WorldResources._GridCellPF, cellPos, Quaternion.identity).transform.parent = roomTransform;

                // A draw past every row (only when all weights are zero) leaves the cell open too.
                int pick = -1;
                float draw = Random.Range(0f, totalWeight);
                float sum = 0f;
                for (int i = 0; i < weights.Length; i++)
                {
                    sum += weights[i];
                    if (draw < sum) { pick = i; break; }
                }

                if (pick == -1 || table[pick]._name == "None")
                {
                    _openList.Add(new GridCell(cellPos));
                    continue;
                }

                EntitySpawnManager.Entity row = table[pick];
                GameObject entity = PoolManager._instance.GetObjectFromPool(row._name);
                entity.transform.position = new Vector3(cellPos.x, cellPos.y, row._depth);
                entity.transform.localScale = Vector3.one * Random.Range(row._minScale, row._maxScale);

                EagleBehaviour eagle = entity.GetComponentInChildren<EagleBehaviour>(true);
                if (eagle != null)
                {
                    eagle.SetSpawnRoom = this;
                }
            }
        }

        if (levelIndex == 0)
        {
            Instantiate(WorldGenerator._WorldResources._LauncherPF, roomPos, Quaternion.identity).transform.parent = roomTransform;
        }
        if (isFinalRoom)
        {
            Instantiate(WorldGenerator._WorldResources._TeleporterPF, roomPos, Quaternion.identity).transform.parent = roomTransform;
        }
    }
}
