/*
 * Swaps tiles in this object's Tilemap between a past set and a present set whenever TimeCH raises
 * its time events. Tiles are paired by index across the lists. pasado[i] stands for presente[i],
 * and Pasadorl[i] for Presenterl[i]. SwapTile replaces every placed instance of one tile with its
 * partner.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
public class TileTimeCH : MonoBehaviour
{
    /// <summary>
    /// Each loop sizes itself from one list and indexes its partner with the same i, so each
    /// partner list must be at least as long.
    /// </summary>
    public List<Tile> pasado = new List<Tile>();
    public List<Tile> presente = new List<Tile>();
    public List<RuleTile> Pasadorl = new List<RuleTile>();
    public List<RuleTile> Presenterl = new List<RuleTile>();
    Tilemap tilemap;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    void Awake()
    {
        tilemap = GetComponent<Tilemap>();
        // The events are static. Unsubscribing in OnDestroy stops them from calling into a
        // destroyed tilemap.
        TimeCH.Irpasado += TimeCH_Irpasado;
        TimeCH.Irpresente += TimeCH_Irpresente;
    }

    private void OnDestroy()
    {
        TimeCH.Irpasado -= TimeCH_Irpasado;
        TimeCH.Irpresente -= TimeCH_Irpresente;
    }

    private void TimeCH_Irpresente()
    {
        // RuleTiles are swapped before plain Tiles, in both directions.
        for (int i = 0; i < Pasadorl.Count; i++)
        {
            tilemap.SwapTile(Pasadorl[i], Presenterl[i]);
        }

        for (int i = 0; i < pasado.Count; i++)
        {
            tilemap.SwapTile(pasado[i], presente[i]);
        }
    }

    private void TimeCH_Irpasado()
    {
        for (int i = 0; i < Presenterl.Count; i++)
        {
            tilemap.SwapTile(Presenterl[i], Pasadorl[i]);
        }

        for (int i = 0; i < presente.Count; i++)
        {
            tilemap.SwapTile(presente[i], pasado[i]);
        }

    }
}
