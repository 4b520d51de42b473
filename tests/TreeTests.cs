/*
 * Builds the tree root(a(b), c) and walks it with Recorder, which logs each visitor step as its
 * initial (C, E, V, L for Continue, Enter, Visit, Leave) followed by the node's data. HeadFirst
 * visits a node before its children and TailFirst after them, while VisitParent walks from a node
 * up to the root. A step returning false ends the whole walk and makes Accept return false, and a
 * Visit that declines children is honoured only in a head-first downward walk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RentaRel.Collections.Tree;
using Xunit;

public class TreeTests
{
    // root(a(b), c)
    static TreeNode<string> Build(out TreeNode<string> a, out TreeNode<string> b, out TreeNode<string> c)
    {
        var root = new TreeNode<string>("root");
        root.AddChild(a = new TreeNode<string>("a"));
        a.AddChild(b = new TreeNode<string>("b"));
        root.AddChild(c = new TreeNode<string>("c"));
        return root;
    }

    class Recorder : TreeVisitorBase<string>
    {
        public List<string> Log = new List<string>();
        public string StopAt;          // "Step:node" that returns false
        public string SkipChildrenOf;  // node whose Visit sets callChildren false
        /// <summary>
        /// Returns false only for the step named by StopAt; for example, "Enter:a" makes Enter on a
        /// return false.
        /// </summary>
        bool Step(string step, TreeNode<string> n) { Log.Add(step[0] + n.Data); return StopAt != step + ":" + n.Data; }
        public override bool Continue(TreeNode<string> n) => Step("Continue", n);
        public override bool Enter(TreeNode<string> n) => Step("Enter", n);
        public override bool Visit(TreeNode<string> n, out bool callChildren) { callChildren = n.Data != SkipChildrenOf; return Step("Visit", n); }
        public override bool Leave(TreeNode<string> n) => Step("Leave", n);
        public string Visits => string.Join(" ", Log.Where(s => s[0] == 'V'));
    }

    [Fact]
    public void AcceptWalksEveryNodeInOrder()
    {
        var root = Build(out _, out _, out _);
        var r = new Recorder();
        Assert.True(root.Accept(r));
        // Head-first, each node logs C, E and V before its children and L after them.
        Assert.Equal("Croot Eroot Vroot Ca Ea Va Cb Eb Vb Lb La Cc Ec Vc Lc Lroot", string.Join(" ", r.Log));
        r = new Recorder();
        Assert.True(root.Accept(r, RecursionMethod.TailFirst));
        // Tail-first, V moves after the children and stays just before L.
        Assert.Equal("Croot Eroot Ca Ea Cb Eb Vb Lb Va La Cc Ec Vc Lc Vroot Lroot", string.Join(" ", r.Log));
    }

    [Fact]
    public void ParentWalksGoUpToTheRoot()
    {
        Build(out _, out var b, out _);
        var r = new Recorder();
        Assert.True(b.Accept(r, RecursionMethod.HeadFirst, VisitorDirection.VisitParent));
        // From b, head-first visits b, a, root; tail-first gives the reverse.
        Assert.Equal("Vb Va Vroot", r.Visits);
        r = new Recorder();
        Assert.True(b.Accept(r, RecursionMethod.TailFirst, VisitorDirection.VisitParent));
        Assert.Equal("Vroot Va Vb", r.Visits);
    }

    [Theory]
    [InlineData("Continue:a", "Croot Eroot Vroot Ca")]
    [InlineData("Enter:a", "Croot Eroot Vroot Ca Ea")]
    [InlineData("Visit:a", "Croot Eroot Vroot Ca Ea Va")]
    [InlineData("Leave:b", "Croot Eroot Vroot Ca Ea Va Cb Eb Vb Lb")]
    public void AFalseStepEndsTheWholeWalk(string stopAt, string expected)
    {
        var root = Build(out _, out _, out _);
        var r = new Recorder { StopAt = stopAt };
        Assert.False(root.Accept(r));
        Assert.Equal(expected, string.Join(" ", r.Log));
    }

    [Fact]
    public void SkippingChildrenPrunesHeadFirstAndThrowsElsewhere()
    {
        var root = Build(out _, out var b, out _);
        var r = new Recorder { SkipChildrenOf = "a" };
        Assert.True(root.Accept(r));
        // b is skipped, yet a is still left normally.
        Assert.Equal("Vroot Va Vc", r.Visits);
        Assert.Contains("La", r.Log);
        Assert.Throws<Exception>(() => root.Accept(new Recorder { SkipChildrenOf = "a" }, RecursionMethod.TailFirst));
        Assert.Throws<Exception>(() => b.Accept(new Recorder { SkipChildrenOf = "a" }, RecursionMethod.HeadFirst, VisitorDirection.VisitParent));
        Assert.Throws<Exception>(() => b.Accept(new Recorder { SkipChildrenOf = "a" }, RecursionMethod.TailFirst, VisitorDirection.VisitParent));
    }

    [Fact]
    public void DelegateAcceptReportsAnEarlyStop()
    {
        var root = Build(out _, out _, out _);
        Assert.True(root.Accept((TreeNode<string> n, out bool callChildren) => { callChildren = true; return true; }));
        // Returning false at b ends the walk early, so Accept returns false.
        Assert.False(root.Accept((TreeNode<string> n, out bool callChildren) => { callChildren = true; return n.Data != "b"; }));
    }

    [Fact]
    public void FindNodeGivesTheFirstMatchInPreOrder()
    {
        var root = Build(out var a, out var b, out var c);
        b.Data = "x";
        c.Data = "x";
        // Pre-order reaches b before c, so b is returned; root itself is checked first, and no
        // match gives null.
        Assert.Same(b, root.FindNode(n => n.Data == "x"));
        Assert.Same(root, root.FindNode(n => true));
        Assert.Null(root.FindNode(n => n.Data == "none"));
    }

    [Fact]
    public void SortAndRemoveKeepTheSameChildList()
    {
        var root = Build(out var a, out _, out var c);
        // The reference taken here still shows the results below, because sorting and removing
        // change the node's own child list.
        var children = root.Children;
        // Comparing y with x sorts in descending ordinal order, giving c before a.
        root.SortChildren((x, y) => string.CompareOrdinal(y.Data, x.Data));
        Assert.Equal(new[] { "c", "a" }, children.Select(n => n.Data));
        root.RemoveChild(c);
        Assert.Null(c.Parent);
        Assert.Equal(new[] { a }, children);
        Assert.True(c.IsRoot());
    }
}
