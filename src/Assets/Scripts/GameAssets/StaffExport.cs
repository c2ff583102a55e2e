/*
 * Writes and reads a short record of a staff member, holding only ID, name and avatar ID, in the
 * same encoding Staff.Serialize uses for those fields. The two methods must stay in the same field
 * order.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class StaffExport
{
    /// <summary>
    /// The layout is StaffID as 2 bytes, a 2-byte UTF-8 byte count and the name bytes (count 0 when
    /// empty), then avatar ID as 4 bytes.
    /// </summary>
    public static byte[] SerializeEditorExportData(Staff SerialiseStaff)
    {
        var bytes = new List<byte>();

        var toAdd = BitConverter.GetBytes(SerialiseStaff.StaffID);
        bytes.AddRange(toAdd);

        if (String.IsNullOrEmpty(SerialiseStaff.Name))
        {
            bytes.AddRange(BitConverter.GetBytes(((short)0)));
        }
        else
        {
            bytes.AddRange(BitConverter.GetBytes((short)System.Text.Encoding.UTF8.GetByteCount(SerialiseStaff.Name)));
            toAdd = System.Text.Encoding.UTF8.GetBytes(SerialiseStaff.Name);
            bytes.AddRange(toAdd);
        }

        toAdd = BitConverter.GetBytes(SerialiseStaff._avatarID);
        bytes.AddRange(toAdd);

        return bytes.ToArray();
    }

    /// <summary>
    /// Reads the layout from index and returns the index just past it, so records can be read one
    /// after another.
    /// </summary>
    public static int DeserializeEditorExportData(byte[] data, int index, out int staffID, out string name, out int avatarID)
    {
        short stringDataLength = 0;

        staffID = BitConverter.ToInt16(data, index);
        index += 2;

        stringDataLength = BitConverter.ToInt16(data, index);
        index += 2;
        if (stringDataLength > 0)
        {
            name = System.Text.Encoding.UTF8.GetString(data, index, stringDataLength);
            index += stringDataLength;
        }
        else
        {
            name = System.String.Empty;
        }

        avatarID = BitConverter.ToInt32(data, index);
        index += 4;

        return index;
    }
}
