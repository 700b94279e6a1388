// Stands in for Unity's engine (not Unity): UI texts and fields, tilemaps and the drag events,
// only the members the game calls and player/ needs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : ScriptableObject { }

    public class Tile : TileBase { }

    /// <summary>Cells are 1x1 with cell (0,0) at world (0,0); origin and size cover the cells that hold a tile.</summary>
    public class Tilemap : Behaviour
    {
        internal readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();
        public Vector3Int origin => tiles.Count == 0 ? default : new Vector3Int(tiles.Keys.Min(c => c.x), tiles.Keys.Min(c => c.y), 0);
        public Vector3Int size => tiles.Count == 0 ? default
            : new Vector3Int(tiles.Keys.Max(c => c.x) + 1 - origin.x, tiles.Keys.Max(c => c.y) + 1 - origin.y, 1);
        public TileBase GetTile(Vector3Int position) => tiles.TryGetValue(position, out var t) ? t : null;
        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile is null) tiles.Remove(position);
            else tiles[position] = tile;
        }
        public void ClearAllTiles() => tiles.Clear();
        public Vector3 GetCellCenterWorld(Vector3Int position) => new Vector3(position.x + 0.5f, position.y + 0.5f, 0);
        public Vector3Int WorldToCell(Vector3 p) => new Vector3Int((int)Math.Floor(p.x), (int)Math.Floor(p.y), 0);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}
