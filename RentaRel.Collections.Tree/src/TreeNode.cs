/*
 * Builds a mutable tree whose nodes link down through a child list and up through a Parent
 * reference, and walks it with a visitor. Accept picks one of four recursive walks by order (visit
 * before or after the next step) and direction (down to children or up to ancestors). Each walk
 * calls Continue, Enter, Visit and Leave on every node it reaches. Any of those calls returning
 * false ends the whole walk, and false is passed back through every recursive frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RentaRel.Collections.Tree
{
    /// <summary>
    /// HeadFirst calls Visit on a node before moving on to its children or parent; TailFirst
    /// finishes those first and visits the node itself afterwards.
    /// </summary>
    public enum RecursionMethod
    {
        HeadFirst,
        TailFirst
    }

    public enum VisitorDirection
    {
        VisitChildren,
        VisitParent
    }

    public delegate bool FindTest<in T>(T a);

    public class TreeNode<T>
    {
        /// <summary>
        /// Created once with the node and never replaced, so SortChildren refills this same list;
        /// editing it directly skips the Parent updates done by AddChild and RemoveChild.
        /// </summary>
        public IList<TreeNode<T>> Children { get; } = new List<TreeNode<T>>();

        public TreeNode(T data)
        {
            Data = data;
        }

        /// <summary>
        /// Only the child's Parent and this list change; adding the same child twice leaves two
        /// entries in the list.
        /// </summary>
        public void AddChild(TreeNode<T> child)
        {
            child.Parent = this;
            Children.Add(child);
        }

        public bool HasChildren()
        {
            return Children.Count > 0;
        }

        /// <summary>
        /// Each pair of order and direction maps to one private walk; the result is false when the
        /// visitor stopped the walk early and true when it ran to the end.
        /// </summary>
        public bool Accept(TreeVisitorBase<T> treeVisitorBase, RecursionMethod recursionMethod = RecursionMethod.HeadFirst, VisitorDirection direction = VisitorDirection.VisitChildren)
        {
            switch (recursionMethod)
            {
                case RecursionMethod.HeadFirst:
                    switch (direction)
                    {
                        case VisitorDirection.VisitChildren:
                            return Internal_AcceptWithChildrenHeadRecurse(treeVisitorBase);
                        case VisitorDirection.VisitParent:
                            return Internal_AcceptWithParentsHeadRecurse(treeVisitorBase);
                        default:
                            throw new ArgumentOutOfRangeException(nameof(direction), direction, null);
                    }
                case RecursionMethod.TailFirst:
                    switch (direction)
                    {
                        case VisitorDirection.VisitChildren:

                            return Internal_AcceptWithChildrenTailRecurse(treeVisitorBase);
                        case VisitorDirection.VisitParent:
                            return Internal_AcceptWithParentsTailRecurse(treeVisitorBase);
                        default:
                            throw new ArgumentOutOfRangeException(nameof(direction), direction, null);
                    }
                default:
                    throw new ArgumentOutOfRangeException(nameof(recursionMethod), recursionMethod, null);
            }
        }

        public bool Accept(TreeVisitorDelegate<T>.OnVisit visitCallback, RecursionMethod recursionMethod = RecursionMethod.HeadFirst, VisitorDirection direction = VisitorDirection.VisitChildren)
        {
            var treeVisitor = new TreeVisitorDelegate<T>(visitCallback);
            return Accept(treeVisitor, recursionMethod, direction);
        }

        /// <summary>
        /// Post-order walk down: Continue and Enter run on the way in, each child's whole subtree
        /// is finished, and only then are Visit and Leave called on this node.
        /// </summary>
        private bool Internal_AcceptWithChildrenTailRecurse(TreeVisitorBase<T> treeVisitorBase)
        {
            if (!treeVisitorBase.Continue(this))
                return false;
            if (!treeVisitorBase.Enter(this))
                return false;
            foreach (var child in Children)
            {
                if (!child.Internal_AcceptWithChildrenTailRecurse(treeVisitorBase))
                    return false;
            }
            bool children;
            if (!treeVisitorBase.Visit(this, out children))
                return false;
            // The children were already walked by this point, so asking to skip them raises an
            // exception instead.
            if (!children)
                throw new Exception("Can not stop children from being called in tail recursion.");
            if (!treeVisitorBase.Leave(this))
                return false;
            return true;
        }

        /// <summary>
        /// Climbs to the root before visiting, so from B with parent A under root R the order is
        /// Enter B, Enter A, Enter R, then Visit and Leave on R, A and B.
        /// </summary>
        private bool Internal_AcceptWithParentsTailRecurse(TreeVisitorBase<T> treeVisitorBase)
        {
            if (!treeVisitorBase.Continue(this))
                return false;
            if (!treeVisitorBase.Enter(this))
                return false;
            if (Parent != null)
            {
                if (!Parent.Internal_AcceptWithParentsTailRecurse(treeVisitorBase))
                    return false;
            }
            bool children;
            if (!treeVisitorBase.Visit(this, out children))
                return false;
            if (!children)
                throw new Exception("Can not stop children from being called when recursing parents.");
            if (!treeVisitorBase.Leave(this))
                return false;
            return true;
        }

        /// <summary>
        /// Pre-order walk down: this node is visited first, and its children follow in list order
        /// only if Visit sets children to true; Leave runs after the last child.
        /// </summary>
        private bool Internal_AcceptWithChildrenHeadRecurse(TreeVisitorBase<T> treeVisitorBase)
        {
            if (!treeVisitorBase.Continue(this))
                return false;
            if (!treeVisitorBase.Enter(this))
                return false;
            bool children;
            if (!treeVisitorBase.Visit(this, out children))
                return false;
            if (children)
            {
                foreach (var child in Children)
                {
                    if (!child.Internal_AcceptWithChildrenHeadRecurse(treeVisitorBase))
                        return false;
                }
            }
            if (!treeVisitorBase.Leave(this))
                return false;
            return true;
        }

        /// <summary>
        /// Visits this node and then each ancestor, so for the chain above Visit runs on B, A, R
        /// while Leave runs R, A, B as the calls unwind.
        /// </summary>
        private bool Internal_AcceptWithParentsHeadRecurse(TreeVisitorBase<T> treeVisitorBase)
        {
            if (!treeVisitorBase.Continue(this))
                return false;
            if (!treeVisitorBase.Enter(this))
                return false;
            bool children;
            if (!treeVisitorBase.Visit(this, out children))
                return false;
            if (!children)
                throw new Exception("Can not stop children from being called when recursing parents.");
            if (Parent != null)
            {
                if (!Parent.Internal_AcceptWithParentsHeadRecurse(treeVisitorBase))
                    return false;
            }
            if (!treeVisitorBase.Leave(this))
                return false;
            return true;
        }


        /// <summary>
        /// Runs a pre-order walk from this node and returns the first match, or null. With children
        /// X and Y and a test matching only Y, this node and X are tested before Y is stored and
        /// the walk stops.
        /// </summary>
        public TreeNode<T> FindNode(FindTest<TreeNode<T>> findTest)
        {
            TreeNode<T> foundNode = null;
            var findVisitor = new TreeVisitorDelegate<T>.OnVisit((TreeNode<T> node, out bool children) =>
            {
                    children = true;
                    if (findTest(node))
                    {
                        foundNode = node;
                        return false;
                    }
                    return true;
            });
            Accept(findVisitor);
            return foundNode;
        }

        public bool IsRoot()
        {
            return Parent == null;
        }

        public int ChildrenCount()
        {
            return Children?.Count ?? 0;
        }


        /// <summary>
        /// Sorts a copy and refills the same list, so the Children reference stays valid and Parent
        /// links are untouched; List.Sort is not stable, so children that compare equal may swap
        /// places.
        /// </summary>
        public void SortChildren(Comparison<TreeNode<T>> comparison)
        {
            var sorted = Children.ToList();
            sorted.Sort(comparison);
            Children.Clear();
            foreach (var child in sorted)
                Children.Add(child);
        }
        
        public void RemoveChild(TreeNode<T> childNode)
        {
            // Parent is cleared even when the node is not in this list, in which case Remove
            // simply returns false.
            childNode.Parent = null;
            Children.Remove(childNode);
        }

        public TreeNode<T> Parent { get; set; }

        public T Data { get; set; }

        public override string ToString()
        {
            return $"[TreeNode] {Data}";
        }
    }
}
