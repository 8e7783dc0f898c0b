/*
 * Obsolete class whose two methods have empty bodies and do nothing.
 */
using System;

namespace Elsalix.Updater
{
    [Obsolete]
    class Log
    {
        public static void Use_LogU_For_Logging()
        {

        }

        public void Use_LogU_For_Logging_()
        {

        }
    }
}
