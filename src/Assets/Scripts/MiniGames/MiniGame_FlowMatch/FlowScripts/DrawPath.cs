/*
 * Lets the player drag a path across a 4 by 4 grid of tiles in the flow game. Pressing a tile
 * whose grid value is 1 or 3 starts a drag and adds that tile, tinted blue, to the shared
 * PathList. While the drag lasts, entering a tile extends the path only to an orthogonal neighbour
 * of the last tile, and entering a tile already in the path cuts the path back to it. Release
 * tints every path tile yellow and empties the list. Drag state lives in PathToSeftyManager
 * statics and its Instance, so all tiles share one drag.
 */
using UnityEngine;

public class DrawPath : MonoBehaviour
{
    StartEndObject SEObject;

    StartEndObject obj;

    Flow_dataX dataX;

    int currI, currJ;
    int prvI, prvJ;

    void OnMouseDown()
    {

        // Finds this tile's row and column by scanning the grid. The break leaves only the inner
        // loop, so later rows are still scanned. If the tile is not found, DownX and DownY keep
        // their earlier values.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                if (GridManager.Instance.Data[i].Grid[j] == this.gameObject)
                {
                    PathToSeftyManager.DownX = i;
                    PathToSeftyManager.DownY = j;
                    break;
                }
            }
        }

        // Only tiles with value 1 or 3, the values GridManager sets for entry and exit points, can
        // start a path.
        if (GridManager.Instance.Data[PathToSeftyManager.DownX].value[PathToSeftyManager.DownY] == 1 || GridManager.Instance.Data[PathToSeftyManager.DownX].value[PathToSeftyManager.DownY] == 3)
        {
            PathToSeftyManager._isDown = true;
            if (PathToSeftyManager._isDown && !PathToSeftyManager.Instance.PathList.Contains(this.gameObject))
            {
                PathToSeftyManager.Instance.PrvGameObject = gameObject;
                this.gameObject.GetComponent<Renderer>().material.mainTexture = PathToSeftyManager.Instance.TextureBlue;
                PathToSeftyManager.Instance.PathList.Add(this.gameObject);
            }
        }
    }

    /// <summary>
    /// Unity sends OnMouseUp to the tile where the press began, so release ends the drag wherever
    /// the pointer is. It clears the list even if the press never started a path.
    /// </summary>
    void OnMouseUp()
    {
        PathToSeftyManager._isDown = false;

        int length = PathToSeftyManager.Instance.PathList.Count;

        for (int i = 0; i < length; i++)
        {
            PathToSeftyManager.Instance.PathList[i].GetComponent<Renderer>().material.mainTexture = PathToSeftyManager.Instance.TextureYellow;
        }

        PathToSeftyManager.Instance.PathList.Clear();
    }

    void OnMouseEnter()
    {
        if (PathToSeftyManager._isDown)
        {
            int lengthOfList = PathToSeftyManager.Instance.PathList.Count;

            int indexOfCurrent = PathToSeftyManager.Instance.PathList.IndexOf(gameObject);

            // Backtracking: re-entering a path tile removes every tile after it, starting from the
            // end, and makes that tile the new tail. Example: with path A,B,C,D, entering B turns
            // D then C yellow and leaves A,B.
            if (PathToSeftyManager.Instance.PathList.Contains(gameObject))
            {
                for (int i = lengthOfList - 1; i > indexOfCurrent; i--)
                {
                    PathToSeftyManager.Instance.PathList[i].GetComponent<Renderer>().material.mainTexture = PathToSeftyManager.Instance.TextureYellow;
                    PathToSeftyManager.Instance.PathList.RemoveAt(i);
                }
                PathToSeftyManager.Instance.PrvGameObject = gameObject;
            }

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    if (GridManager.Instance.Data[i].Grid[j] == this.gameObject)
                    {
                        PathToSeftyManager.EnterX = i;
                        PathToSeftyManager.EnterY = j;
                        break;
                    }
                }
            }

            // Adds a new tile only if GetIndex finds it one step from PrvGameObject.
            // CheckIntraction then runs after each addition.
            if (!PathToSeftyManager.Instance.PathList.Contains(this.gameObject) && GetIndex())
            {
                this.gameObject.GetComponent<Renderer>().material.mainTexture = PathToSeftyManager.Instance.TextureBlue;
                PathToSeftyManager.Instance.PathList.Add(this.gameObject);
                PathToSeftyManager.Instance.PrvGameObject = gameObject;
                PathToSeftyManager.Instance.CheckIntraction();
            }
        }
    }

    /// <summary>
    /// Locates this tile and PrvGameObject in the grid. It returns true when their coordinates
    /// differ by exactly one in one axis and by zero in the other. Example: previous (1,2) and
    /// current (2,2) gives true, while (2,3) gives false. A tile that is not found leaves
    /// currI/currJ or prvI/prvJ at the values from an earlier call.
    /// </summary>
    bool GetIndex()
    {
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                if (GridManager.Instance.Data[i].Grid[j] == this.gameObject)
                {
                    currI = i;
                    currJ = j;
                    break;
                }
            }
        }

        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                if (GridManager.Instance.Data[i].Grid[j] == PathToSeftyManager.Instance.PrvGameObject)
                {
                    prvI = i;
                    prvJ = j;
                    break;
                }
            }
        }

        if ((Mathf.Abs(prvI - currI) == 1 && Mathf.Abs(prvJ - currJ) == 0) || (Mathf.Abs(prvI - currI) == 0 && Mathf.Abs(prvJ - currJ) == 1))
        {
            return true;
        }

        return false;
    }
}
