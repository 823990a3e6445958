/*
 * An undirected edge between two PathNodes. It compares edges regardless of node order, so a link
 * found from either end counts once.
 */
using System.Collections.Generic;
using UnityEngine;

public class Path {

	PathNode _pathNode1;
	PathNode _pathNode2;

	public Path (PathNode p1, PathNode p2) {
		_pathNode1 = p1;
		_pathNode2 = p2;
	}
	public PathNode pathNode1 {
		get {
			return _pathNode1;
		}
	}
	public PathNode pathNode2 {
		get {
			return _pathNode2;
		}
	}

	/// <summary>
	/// Returns false when both arguments are the same node, so a self-loop never matches. Otherwise
	/// A–B equals B–A.
	/// </summary>
	public bool isEqual(PathNode p1, PathNode p2) {
		if (p1 == p2)
			return false;
		bool p1Matches = false;
		bool p2Matches = false;
		if (p1 == _pathNode1 || p1 == _pathNode2) {
			p1Matches = true;
		}
		if (p2 == _pathNode2 || p2 == _pathNode1) {
			p2Matches = true;
		}
		if (p1Matches && p2Matches) {
			return true;
		}

		return false;
	}
	public bool isEqual(Path p) {
		return isEqual (p.pathNode1, p.pathNode2);
	}

	/// <summary>
	/// A linear scan, so building a list with it costs time quadratic in the number of paths.
	/// </summary>
	public bool isInList (ref List<Path> list) {
		for (int i = 0; i < list.Count; i++) {
			if (isEqual (list [i]))
				return true;
		}
		return false;
	}
}
