/*
 * Adapts up to four separate callbacks into a visitor, so a walk can be set up without
 * subclassing; any step whose callback was not given returns true and lets the walk go on.
 */
namespace RentaRel.Collections.Tree
{
    public class TreeVisitorDelegate<T> : TreeVisitorBase<T>
    {
        public delegate bool OnEnter(TreeNode<T> node);
        public delegate bool OnLeave(TreeNode<T> node);
        public delegate bool OnVisit(TreeNode<T> node, out bool callChildren);

        private readonly OnContinueRecursion<T> _onContinueRecursion;
        private readonly OnEnter _onEnter;
        private readonly OnVisit _onVisit;
        private readonly OnLeave _onLeave;

        public TreeVisitorDelegate(OnVisit onVisit, OnContinueRecursion<T> onContinueRecursion = null, OnEnter onEnter = null, OnLeave onLeave = null)
        {
            _onVisit = onVisit;
            _onContinueRecursion = onContinueRecursion;
            _onEnter = onEnter;
            _onLeave = onLeave;
        }

        public override bool Continue(TreeNode<T> node)
        {
            if (_onContinueRecursion != null)
                return _onContinueRecursion(node);
            return true;
        }

        public override bool Enter(TreeNode<T> node)
        {
            if (_onEnter != null)
                return _onEnter(node);
            return true;
        }

        public override bool Visit(TreeNode<T> node, out bool callChildren)
        {
            // Defaults to visiting children when no Visit callback is given; a given callback sets
            // the flag itself through its out parameter, replacing this default.
            callChildren = true;
            if (_onVisit != null)
                return _onVisit(node, out callChildren);
            return true;
        }

        public override bool Leave(TreeNode<T> node)
        {
            if (_onLeave != null)
                return _onLeave(node);
            return true;
        }
    }

}
