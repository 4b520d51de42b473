/*
 * Defines the four steps a tree walk calls on each node; returning false from any of them stops
 * the walk.
 */
namespace RentaRel.Collections.Tree
{
    public delegate bool OnContinueRecursion<T>(TreeNode<T> node);

    public abstract class TreeVisitorBase<T>
    {
        public abstract bool Continue(TreeNode<T> node);
        public abstract bool Enter(TreeNode<T> node);
        public abstract bool Visit(TreeNode<T> node, out bool callChildren);
        public abstract bool Leave(TreeNode<T> node);

    }
}
