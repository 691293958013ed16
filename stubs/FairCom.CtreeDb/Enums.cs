// Stand-in for the FairCom c-tree API's mode and type enumerations (FairCom.CtreeDb), with the members the callers name.
using System;

namespace FairCom.CtreeDb
{
    public enum SESSION_TYPE { CTREE_SESSION }

    public enum SESSION_PARAM { CT_NONETWORK, CT_APPMODE, CLIENT_TYPE, TIMEOUT_LOGON, SESSION_CLIENTDEFRECVBUFSIZE, SESSION_CLIENTDEFSENDBUFSIZE }

    [Flags]
    public enum CREATE_MODE { CREATMODE_HUGEFILES = 1 }

    public enum FIELD_TYPE { INTEGER, FSHORT4, VARCHAR, CHARS, FCHAR, LVB, BINARY, BINARY_BLOB, FBLOB }

    public enum KEY_TYPE { FIXED_INDEX }

    public enum SEG_MODE { VSCHSEG_SEG }

    public enum ALTER_TABLE { ALTERTABLE }

    public enum FIND_MODE { EQ, GE, FIND_EQ = EQ, Eq = EQ }

    /// <summary>READ_LOCK is shared, every other mode exclusive; WRITE_BLOCK_LOCK waits for the record instead of failing.</summary>
    public enum LOCK_MODE { READ_LOCK, WRITE_LOCK, WRITE_BLOCK_LOCK, LOCK_EXCL = WRITE_LOCK, FORUPDATE = WRITE_LOCK, Update = WRITE_LOCK }
}
