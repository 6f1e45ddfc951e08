/*
 * Tag names for CompareTag; each must match a tag defined in the project.
 */
namespace Utility
{
    public static class TagsUtility
    {
        public const string Player = "Player";
        public const string Enemy = "Enemy";
        public const string Bullet = "Bullet";
        public const string MainCamera = "MainCamera";
    }
}
