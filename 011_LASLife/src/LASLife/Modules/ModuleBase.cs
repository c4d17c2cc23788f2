/*
 * Declares enums for module code: item handling operations, the pinhole unit (meter or AU), and
 * the kinds of value an input accepts.
 */
using Microsoft.Win32;

namespace LASLife.Modules {
    public enum EItemHandling {
        eNone,
        eCopy,
        eCopyLinked,
        ePaste,
        eDelete,
        eRemove,
        eNormal,
        eSequential,
        eMacro,
        eLoadExists,
        eRename
    }

    public enum EPinholeUnit {
        eMeter,
        eAU
    }

    public enum InputOptions {
        Freetext, Integer, Numeric, UnsignedInteger, UnsignedNumeric
    }
}
