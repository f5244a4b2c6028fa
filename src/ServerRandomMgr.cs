/*
 * Hands out values from a number table sent by the server, so that client rolls for critical,
 * evade, double attack and added skill use the same numbers as the server. Each roll type keeps
 * its own cursor into the shared table. GetData reads and advances a cursor, RollBackCursor and
 * Rewind move it back, and CurserCheck compares the last cursor read with one reported by the
 * server. area_count widens that comparison and drops by one on each read.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

// 클라와 서버의 연산값을 맞추기 위하여 사용
public class ServerRandomMgr : MonoBehaviour
{
    public enum eCursorType
    {
        critical,
        evade,
        double_attack,
        added_skill,
        max,
    }

    static ServerRandomMgr instance = null;
    /// <summary>
    /// Lazily finds an existing instance in the scene, or creates a new GameObject carrying one
    /// when none exists.
    /// </summary>
    public static ServerRandomMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(ServerRandomMgr)) as ServerRandomMgr;
                if (instance == null)
                {
                    GameObject go = new GameObject("_ServerRandomMgr_OnlyClient");
                    instance = go.AddComponent<ServerRandomMgr>();
                }
            }
            return instance;
        }
    }
    int area_count = 0;
    List<int> _random_table = new List<int>();     // 서버에서 보낸 어떤 연산에서 필요한 값, 해당 타입 중 사용하는 커서 값

    bool check_cursor = false;
    /// <summary>
    /// The three cursor arrays hold one slot per eCursorType except max; SetStartCursor sets all
    /// three for a type at once.
    /// </summary>
    int[] last_cursor = new int[(int)eCursorType.max];
    int[] current_cursor = new int[(int)eCursorType.max];
    int[] start_cursor = new int[(int)eCursorType.max];

    void Start()
    {

    }

    public void InitData(List<int> table)
    {
        // Keeps the caller's list itself, so AddData and ResetData later change that same list.
        _random_table = table;
    }

    public void AddData(int int_data)
    {
        _random_table.Add(int_data);
    }

    public void ResetData()
    {
        _random_table.Clear();
    }

    public void AreaCursor(int number)
    {
        area_count += number;
    }

    public void SetStartCursor(eCursorType type, int cursor)
    {
        start_cursor[(int)type] = cursor;
        current_cursor[(int)type] = cursor;
        last_cursor[(int)type] = cursor;
    }

    public int GetCurSor(eCursorType type)
    {
        int type_number = (int)type;
        int cursor_num = current_cursor[type_number];
        return cursor_num;
    }

    public int GetData(eCursorType type, int start_range = 1, int end_range = 100)
    {
        if (_random_table == null)
        {
            Debug.LogError("ServerRandomMgr : GetData()");
            return -1;
        }

        int type_number = (int)type;
        // An empty table throws here, because the cursor indexes the list directly.
        int return_data = _random_table[current_cursor[type_number]];
        Debug.Log("ServerRandom Table current_cursor : ("+type.ToString()+")" +current_cursor[type_number]);

        // Records the index just read so that CurserCheck can compare it with the server's cursor.
        last_cursor[(int)type] = current_cursor[type_number];

        if (area_count > 0)
            area_count--;

        ++current_cursor[type_number];

        // Wraps to 0 after the last entry. For example, with 50 entries, reading index 49 leaves
        // the cursor at 0.
        if (_random_table.Count <= current_cursor[type_number])
        {
            current_cursor[type_number] = 0;
        }

        if (!BattleNetWork.Instance.IsConnectOnline())
        {
            // Offline, the raw value is mapped by modulo and offset; with the default ranges, 257
            // becomes 257 % 100 + 1 = 58. Online, the raw table value is returned unchanged.
            return_data = (return_data % end_range) + start_range;
        }

        return return_data;
    }

    public void RollBackCursor(eCursorType type)
    {

        if (_random_table == null)
        {
            Debug.LogError("ServerRandomMgr : RollBackCursor()");
            return;
        }

        int type_number = (int)type;
        int return_back = 0;

        // Steps back one with wrap-around, so cursor 0 goes to the last index (49 for 50 entries).
        // last_cursor is not changed.
        if (current_cursor[type_number] <= 0)
        {
            return_back = _random_table.Count - 1;
        }
        else
        {
            return_back = current_cursor[type_number] - 1;
        }
        current_cursor[type_number] = return_back;

        Debug.Log("ServerRandom Table current_cursor (GetLastData): (" + type.ToString() + ")" + current_cursor[type_number]);
    }

    public void RollBackAll()
    {
        // Only evade and critical are rolled back; double_attack and added_skill keep their
        // cursors.
        RollBackCursor(eCursorType.evade);
        RollBackCursor(eCursorType.critical);
    }

    public int FindDataIndex(int index)
    {
        if (_random_table == null)
        {
            Debug.LogError("ServerCriticalMgr : GetData()");
            return -1;
        }

        // Returns the stored value rather than an index, and returns 0 for any index at or past
        // the end.
        if (_random_table.Count > index)
        {
            return _random_table[index];
        }
        else
        {
            return 0;
        }
    }

    public void Rewind(eCursorType type)
    {
        current_cursor[(int)type] = start_cursor[(int)type];
    }

    public bool CurserCheck(eCursorType type, int server_cursor)
    {
        if (last_cursor[(int)type] == server_cursor)
        {
            return true;
        }

        // Inside the window, the client may trail the server by up to area_count. For example,
        // client 10, server 12 and area_count 3 gives 10 >= 9, so the check passes. A client
        // cursor above the server's also passes.
        if (area_count > 0 && (last_cursor[(int)type] >= server_cursor - area_count))
        {
            return true;
        }

        Debug.LogError("◐◐◐◐◐◐◐Cursor Error " + type.ToString() + ", client: " + last_cursor[(int)type] + ", server: " + server_cursor + ", area_count " + area_count);
        return false;
    }

    public bool CurserCheck(string server_msg)
    {
        // With check_cursor false, every message passes.
        if (check_cursor == false)
        {
            return true;
        }

        // The search starts at index 18. Every digit after "cursor[" is kept, so "cursor[12]"
        // yields 12, but any later digits in the message are appended too.
        int numberIndex = server_msg.IndexOf("cursor[", 18);
        if (numberIndex >= 0)
        {
            char[] copy = new char[server_msg.Length - numberIndex + 1];
            server_msg.CopyTo(numberIndex + 7, copy, 0, server_msg.Length - numberIndex - 7);    //start next character after 'cursor['
            int number = 0;
            string temp = new string(copy);
            string Result_Only_Str = Regex.Replace(temp, @"\D", string.Empty);
            number = System.Convert.ToInt32(Result_Only_Str);

            // The typed check logs a mismatch; its result is not returned, and this path ends with
            // false.
            if (server_msg.IndexOf("Cri") >= 0)
            {
                CurserCheck(eCursorType.critical, number);
            }
            else if (server_msg.IndexOf("Evade") >= 0)
            {
                CurserCheck(eCursorType.evade, number);
            }
            else
            {
                //other
            }
        }
        return false;
    }
}
