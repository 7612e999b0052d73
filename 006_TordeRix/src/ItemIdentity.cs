/*
 * Issues increasing ids from 1 and tab indexes from 1001, each incremented atomically.
 */
using System.Threading;

namespace TordeRix
{
    public class ItemIdentity
    {
        private static int _id;

        private static int _tabIndex = 1000;

        public static int Id => Interlocked.Add(ref _id, 1);

        public static int TabIndex => Interlocked.Add(ref _tabIndex, 1);
    }
}
