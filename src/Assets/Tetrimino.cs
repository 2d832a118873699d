/*
 * Controls one falling piece whose child Transforms are its blocks. Each move or rotation is
 * applied first and then checked against the walls and Manager.map. If it fits, updateMap writes
 * it to the grid; if not, it is undone. When a fall is blocked, the piece is written in place,
 * full rows are cleared, the next piece is spawned, and this component turns itself off. A piece
 * that already overlaps when it starts ends the game.
 */
using UnityEngine;

public class Tetrimino : MonoBehaviour {
    /// <summary>
    /// Time of the last drop attempt. Starting at 0, the first timed fall happens once Time.time
    /// reaches 1.
    /// </summary>
    private float lastFall = 0;

    // Start is called before the first frame update
    void Start() {
        // The new piece overlaps the stack at the spawn point. Disabling stops Update, because
        // Destroy only takes effect at the end of the frame.
        if (isCollision())
        {
            Debug.Log("GAME OVER");
            Destroy(gameObject);
            this.enabled = false;
        }

        Manager.loggingMapInfo();
        Debug.Log("====");
    }

    bool isCollision()
    {
        foreach (Transform block in transform)
        {
            // Rounding absorbs the small float error that rotation leaves in block positions.
            int x = (int)Mathf.Round(block.position.x);
            int y = (int)Mathf.Round(block.position.y);

            if (!Manager.insideBorder(x, y))
            {
                return true;
            }

            if (Manager.map[x, y] != null)
            {
                // Cells still held by this piece's own blocks are not collisions, because its old
                // cells stay in the map until updateMap runs.
                if(Manager.map[x, y].parent != transform)
                {
                    return true;
                }
            }
        }
        return false;
    }

    void updateMap()
    {
        //昔の自身をマップから削除
        for(int mapY = 0; mapY < Manager.h; mapY++)
        {
            for(int mapX = 0; mapX < Manager.w; mapX++)
            {
                if(Manager.map[mapX, mapY] != null)
                {
                    // Old cells are not stored, so the whole grid is scanned for blocks whose
                    // parent is this piece.
                    if(Manager.map[mapX, mapY].parent == transform)
                    {
                        Manager.map[mapX, mapY] = null;
                    }
                }
            }
        }

        foreach (Transform block in transform)
        {
            int x = (int)Mathf.Round(block.position.x);
            int y = (int)Mathf.Round(block.position.y);

            // Runs only after the new pose passed isCollision.
            Manager.map[x, y] = block;
        }
    }

    // Update is called once per frame
    void Update() {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            // Rotates 90 degrees clockwise around z, and the +90 below undoes it.
            transform.Rotate(0, 0, -90);

            if (!isCollision())
            {
                updateMap();
            }
            else
            {
                transform.Rotate(0, 0, 90);
            }
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            transform.position += new Vector3(-1, 0, 0);
            
            if (!isCollision())
            {
                updateMap();
            }
            else
            {
                transform.position += new Vector3(1, 0, 0);
            }
        }
        else if(Input.GetKeyDown(KeyCode.RightArrow))
        {
            transform.position += new Vector3(1, 0, 0);

            if (!isCollision())
            {
                updateMap();
            }
            else
            {
                transform.position += new Vector3(-1, 0, 0);
            }
        }
        else if(Input.GetKeyDown(KeyCode.DownArrow) || Time.time - lastFall >= 1)
        {
            // Because this is an else-if, pressing Space, Left or Right in a frame skips that
            // frame's timed fall.
            transform.position += new Vector3(0, -1, 0);
            
            if (!isCollision())
            {
                updateMap();
            }
            else
            {
                // The piece has landed. It moves back up, its final cells go into the map, and
                // only then are full rows checked.
                transform.position += new Vector3(0, 1, 0);
                updateMap();
                Manager.deleteFullRows();
                FindObjectOfType<Spawn>().spawnTetrimino();

                this.enabled = false;
            }

            // Any fall attempt, manual or timed, restarts the one-second wait.
            lastFall = Time.time;
        }
    }
}
