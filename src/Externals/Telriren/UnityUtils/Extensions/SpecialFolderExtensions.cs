/*
 * Turns a special folder enum value into its path on this machine through
 * Environment.GetFolderPath.
 */
using System;

namespace Externals.Telriren.UnityUtils.Extensions
{
    public static class SpecialFolderExtensions
    {
        public static string GetPath(this Environment.SpecialFolder folder)
        {
            return Environment.GetFolderPath(folder);
        }
    }
}
