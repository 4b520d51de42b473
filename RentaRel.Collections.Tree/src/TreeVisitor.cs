/*
 * A visitor whose only decision is whether to go on at each node, taken from the callback given at
 * construction; Enter, Visit and Leave always return true and always ask for children.
 */
namespace RentaRel.Collections.Tree
{ 
    public class TreeVisitor<T> : TreeVisitorBase<T>
    {
        public OnContinueRecursion<T> ContinueRecursion { get; }

        public TreeVisitor(OnContinueRecursion<T> onContinueRecursion)
        {
            ContinueRecursion = onContinueRecursion;
        }

        public override bool Continue(TreeNode<T> node)
        {
            return ContinueRecursion(node);
        }

        public override bool Enter(TreeNode<T> node)
        {
            return true;
        }

        public override bool Visit(TreeNode<T> node, out bool callChildren)
        {
            callChildren = true;
            return true;
        }

        public override bool Leave(TreeNode<T> node)
        {
            return true;
        }
    }
}
