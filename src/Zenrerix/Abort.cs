/*
 * Tracks one abort request for the whole program with a nesting count. CanAbort opens a region and
 * clears an old request only at the outermost level. StopAbort closes a region and never goes
 * below zero. ForceAbort and CheckAbort only take effect while a region is open.
 */
using System.Windows.Forms;


namespace Zenrerix
{
    public class Abort
    {
        private static int  _nest;
        private static bool _abort;

        public static bool Abortable()
        {
            return (_nest > 0);
        }

        public static  bool CheckAbort()
        {
            return (_nest > 0) && _abort;
        }

        public static void CanAbort()
        {
            if (_nest == 0)
            {
                _abort = false;
            }
            _nest++;
        }

        public static void StopAbort()
        {
            _nest--;
            if (_nest < 0)
            {
                _nest = 0;
            }
        }


        public static void ForceAbort()
        {
            if (_nest > 0)
            {
                _abort = true;
            }
        }

    }
}
