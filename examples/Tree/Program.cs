/*
 * Main splits the arguments into paths and an optional search name, then merges every path into
 * one string tree, reusing children whose names already match. A visitor run over the whole tree
 * sorts each node's children. Print walks the tree once for each recursion method, with a depth
 * counter raised and lowered by two of the visitor's delegates to indent each name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RentaRel.Collections.Tree;

// Builds a tree from paths such as root/a/b root/c, prints it walked head-first and tail-first,
// and with --find NAME prints the node that FindNode finds.
static class Program
{
    static int Main(string[] args)
    {
        var paths = new List<string>();
        string find = null;
        for (int i = 0; i < args.Length; i++)
        {
            // A --find with no value after it is not a search; it is added as a path.
            if (args[i] == "--find" && i + 1 < args.Length) find = args[++i];
            else paths.Add(args[i]);
        }
        if (paths.Count == 0)
        {
            Console.Error.WriteLine("usage: Tree.exe root/a/b root/c ... [--find NAME]");
            return 2;
        }

        TreeNode<string> root = null;
        foreach (var path in paths)
        {
            // Empty segments are dropped, so "root//a/" gives root and a.
            var parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            // The first path fixes the root, and every later path must begin with the same name.
            if (root == null) root = new TreeNode<string>(parts[0]);
            if (root.Data != parts[0])
            {
                Console.Error.WriteLine("Every path must start at the root " + root.Data);
                return 2;
            }
            var node = root;
            foreach (var part in parts.Skip(1))
            {
                // Children are matched by exact name, so root/a/b and root/a/c share one node a.
                var child = node.Children.FirstOrDefault(c => c.Data == part);
                if (child == null) node.AddChild(child = new TreeNode<string>(part));
                node = child;
            }
        }

        // Reorder every node's children by name.
        root.Accept((TreeNode<string> n, out bool callChildren) =>
        {
            callChildren = true;
            // The ordinal comparison sorts by character code, so "B" comes before "a".
            n.SortChildren((a, b) => string.CompareOrdinal(a.Data, b.Data));
            return true;
        });

        Print(root, RecursionMethod.HeadFirst);
        Print(root, RecursionMethod.TailFirst);
        if (find != null)
        {
            var found = root.FindNode(n => n.Data == find);
            // The root has no parent, so finding the root itself prints the "(none, it is the
            // root)" text.
            Console.WriteLine(found == null ? "No node named " + find : "Found " + found + " under " + (found.Parent?.Data ?? "(none, it is the root)"));
        }
        return 0;
    }

    static void Print(TreeNode<string> root, RecursionMethod method)
    {
        Console.WriteLine(method + ":");
        int depth = 0;
        var visitor = new TreeVisitorDelegate<string>((TreeNode<string> n, out bool callChildren) =>
        {
            callChildren = true;
            // The indent is two spaces for each level of depth above 1. If depth is 1 at the root,
            // the root has no indent and its children get two spaces.
            Console.WriteLine(new string(' ', (depth - 1) * 2) + n.Data);
            return true;
        }, null, n => { depth++; return true; }, n => { depth--; return true; });
        root.Accept(visitor, method);
    }
}
