/*
 * Compares, copies and sets the room-server, table and seat triple held in an AccountPosition,
 * where -1 in a field means unset. The Position* variants touch only the triple and leave inUse
 * out. SetPosition and SetPositionOnlyTableSeat recompute inUse through IsInUse, so writing all
 * three fields as -1 yields the same unused state that UnUse produces.
 */
using NetMessageCommon;

public class AccountPositionUtil
{
    /// <summary>
    /// Two positions match only if inUse and all three indices agree, so two unused positions with
    /// different leftover indices still compare unequal.
    /// </summary>
    public static bool Equals(AccountPosition a, AccountPosition b)
    {
        if (a.inUse != b.inUse)
        {
            return false;
        }

        if (a.roomServerId != b.roomServerId)
        {
            return false;
        }

        if (a.tableIndex != b.tableIndex)
        {
            return false;
        }

        if (a.seatIndex != b.seatIndex)
        {
            return false;
        }

        return true;
    }

    public static bool PositionEquals(AccountPosition a, AccountPosition b)
    {
        if (a.roomServerId != b.roomServerId)
        {
            return false;
        }

        if (a.tableIndex != b.tableIndex)
        {
            return false;
        }

        if (a.seatIndex != b.seatIndex)
        {
            return false;
        }

        return true;
    }

    public static void CopyTo(AccountPosition from, AccountPosition to)
    {
        to.inUse = from.inUse;
        to.roomServerId = from.roomServerId;
        to.tableIndex = from.tableIndex;
        to.seatIndex = from.seatIndex;
    }

    public static AccountPosition CopyTo(AccountPosition from)
    {
        AccountPosition to = new AccountPosition();
        to.inUse = from.inUse;
        to.roomServerId = from.roomServerId;
        to.tableIndex = from.tableIndex;
        to.seatIndex = from.seatIndex;

        return to;
    }

    public static void PositionCopyTo(AccountPosition from, AccountPosition to)
    {
        to.roomServerId = from.roomServerId;
        to.tableIndex = from.tableIndex;
        to.seatIndex = from.seatIndex;
    }

    /// <summary>
    /// The new object's inUse keeps its constructor default, since only the triple is copied.
    /// </summary>
    public static AccountPosition PositionCopyTo(AccountPosition from)
    {
        AccountPosition to = new AccountPosition();
        to.roomServerId = from.roomServerId;
        to.tableIndex = from.tableIndex;
        to.seatIndex = from.seatIndex;

        return to;
    }

    /// <summary>
    /// A position counts as in use only when the flag is set and at least one field differs from
    /// -1; e.g. inUse true with (-1,-1,-1) gives false.
    /// </summary>
    public static bool IsInUse(AccountPosition pos)
    {
        if (!pos.inUse)
        {
            return false;
        }

        if (pos.roomServerId == -1 && pos.tableIndex == -1 && pos.seatIndex == -1)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Needs a concrete table and seat besides being in use; e.g. (3,-1,-1) is in use but points to
    /// no seat.
    /// </summary>
    public static bool IsPointToSeat(AccountPosition pos)
    {
        if (!IsInUse(pos))
        {
            return false;
        }

        if (pos.tableIndex == -1 || pos.seatIndex == -1)
        {
            return false;
        }

        return true;
    }

    public static AccountPosition BuildPosition(int roomServerId, int tableIndex, int seatIndex)
    {
        AccountPosition ret = new AccountPosition();
        SetPosition(
            ret,
            roomServerId,
            tableIndex,
            seatIndex
            );
        return ret;
    }

    public static void SetPosition(AccountPosition pos, int roomServerId, int tableIndex, int seatIndex)
    {
        pos.inUse = true;
        pos.roomServerId = roomServerId;
        pos.tableIndex = tableIndex;
        pos.seatIndex = seatIndex;
        // inUse is set to true first because IsInUse returns false on a cleared flag; this
        // recomputation then clears it only if all three fields are -1.
        pos.inUse = IsInUse(pos);
    }

    public static void SetPositionOnlyTableSeat(AccountPosition pos, int tableIndex, int seatIndex)
    {
        pos.inUse = true;
        pos.tableIndex = tableIndex;
        pos.seatIndex = seatIndex;
        // roomServerId keeps its old value and still counts here, so table and seat -1 over a room
        // of -1 leaves inUse false.
        pos.inUse = IsInUse(pos);
    }

    public static void UnUse(AccountPosition pos)
    {
        pos.inUse = false;
        pos.roomServerId = -1;
        pos.tableIndex = -1;
        pos.seatIndex = -1;
    }
}
