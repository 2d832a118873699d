using UnityEngine;

public class Spawn : MonoBehaviour {
    public GameObject[] tetriminos;

    // Start is called before the first frame update
    void Start() {
        // Every piece spawns at this fixed point.
        transform.position = new Vector3(4, 15, 0);

        spawnTetrimino();
    }

    // Update is called once per frame
    void Update() {}

    public void spawnTetrimino()
    {
        // The integer Random.Range excludes its maximum, so tetriminos must not be empty.
        int spawnIndex = Random.Range(0, tetriminos.Length);

        Instantiate(tetriminos[spawnIndex], transform.position, Quaternion.identity);
    }
}
