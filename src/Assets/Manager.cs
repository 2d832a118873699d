/*
 * Keeps the board as a static grid of block Transforms that every piece reads and writes, with w
 * columns and h rows. insideBorder tests a cell against the side walls and the floor.
 * deleteFullRows removes each full row and drops the blocks above it, in both the grid and the
 * scene. loggingMapInfo prints the grid top row first.
 */
using UnityEngine;

public class Manager : MonoBehaviour {
    public static int w = 10;
    public static int h = 20;
    /// <summary>
    /// Indexed [x, y] with y counted up from the floor, and null means an empty cell. The array is
    /// sized once from w and h, so changing them later does not resize it.
    /// </summary>
    public static Transform[,] map = new Transform[w, h];

    public static bool insideBorder(int x, int y)
    {
        // Accepts x from 0 to w-1 and any y of 0 or more.
        return (x >= 0 && x < w && y >= 0);
    }

    public static void loggingMapInfo()
    {
        // Goes top-down so the log reads like the screen, with 1 for a filled cell and 0 for an
        // empty one.
        for(int y = h - 1; 0 <= y; y--)
        {
            string rowOfMapInfo = "";
            
            for(int x = 0; x < w; x++)
            {
                if(map[x, y] == null)
                {
                    rowOfMapInfo += "0,";
                }
                else
                {
                    rowOfMapInfo += "1,";
                }
            }

            Debug.Log($"{y} 列目 : {rowOfMapInfo}");
        }
    }

    public static void deleteFullRows()
    {
        for (int y = 0; y < h; y++)
        {
            bool isRowFull = true;

            for(int x = 0; x < w; x++)
            {
                if(map[x, y] == null)
                {
                    isRowFull = false;
                }
            }

            if (isRowFull)
            {
                for(int x = 0; x < w; x++)
                {
                    Destroy(map[x, y].gameObject);
                    map[x, y] = null;
                }
                // Rows above move in rising order, so each block lands in a slot that has already
                // been emptied, and its world position follows its grid cell.
                for(int fallToY = y + 1; fallToY < h; fallToY++)
                {
                    for(int fallToX = 0; fallToX < w; fallToX++)
                    {
                        if(map[fallToX, fallToY] != null)
                        {
                            map[fallToX, fallToY - 1] = map[fallToX, fallToY];
                            map[fallToX, fallToY] = null;
                            map[fallToX, fallToY - 1].position += new Vector3(0, -1, 0);
                        }
                    }
                }

                // With the loop's y++, this rechecks the same row. Example: if rows 0 and 1 are
                // full, clearing row 0 drops old row 1 into it, and that row must be cleared too.
                y--;
            }
        }
    }


    // Start is called before the first frame update
    void Start() {}

    // Update is called once per frame
    void Update() {}
}
