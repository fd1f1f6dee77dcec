/*
 * Tiles the background. Starting from a fixed position, it spawns another copy of bg_ 26 units
 * further right each time the player passes the current tile's x.
 */
using System;

[Serializable]
public class background_moving : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject player;
    public UnityEngine.GameObject bg_;
    UnityEngine.Vector3 pos;
    public background_moving()
    {
        this.pos = new UnityEngine.Vector3(-5f, 1.5f, 6f);
    }

    public virtual void Start()
    {
        this.transform.position = this.pos;
    }

    public virtual void Update()
    {
        // Starting from x = -5, the first crossing moves pos.x to 21 and spawns a tile there. At
        // most one tile is added per frame.
        if(this.player.transform.position.x > this.pos.x)
        {
            this.pos.x = this.pos.x + 26;
            UnityEngine.Object.Instantiate(this.bg_, this.pos, this.bg_.transform.rotation);
        }
    }

}
