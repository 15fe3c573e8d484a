/*
 * Builds an undirected waypoint graph from scene transforms whose names encode each node's name
 * and its neighbours. GetPath snaps the origin and target to their nearest nodes and runs a
 * breadth-first search between them. It returns the exact origin followed by the node positions
 * along the route, or an empty list when no route applies. The constructor creates every node
 * before linking any of them, because linking looks nodes up by name.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Managers {

	public class Navigator : INavigator{

		private readonly Graph _graph;

		public Navigator(List<Transform> waypointGOs) {
			_graph = new Graph();
			var waypointNeighborStrings = new Dictionary<string, string>();
			foreach(var g in waypointGOs) {
				// The name is split on '_': part 0 is the node name and part 1 is a '#'-separated
				// neighbour list. For example, "A_B#C" makes node A with neighbours B and C. A
				// duplicate node name makes Dictionary.Add throw.
				var node = new Node(g.name.Split('_')[0], g.transform.position);
				_graph.Nodes.Add(node);
				waypointNeighborStrings.Add(node.Name, g.name.Split('_')[1]);
			}

			foreach(var n in _graph.Nodes) {
				var neighbors = waypointNeighborStrings[n.Name].Split('#');
				foreach(var neighbor in neighbors) {
					var neighborNode = _graph.GetNode(neighbor);
					n.Neighbors.Add(neighborNode);
					// Links are added in both directions, so a link only needs to be listed on one
					// of the two waypoints; repeated links have no effect in the HashSet.
					neighborNode.Neighbors.Add(n);
				}
			}
		}

		public List<Vector3> GetPath(Vector3 origin, Vector3 target) {
			Node originNearest = null, targetNearest = null;
			var minDist = float.MaxValue;
			// Linear scans for the nearest node. Because the comparison is strict, a tie keeps the
			// node found first.
			foreach(var node in _graph.Nodes) {
				if(Vector3.Distance(node.Position, origin) < minDist) {
					originNearest = node;
					minDist = Vector3.Distance(node.Position, origin);
				}
			}
			minDist = float.MaxValue;
			foreach(var node in _graph.Nodes) {
				if(Vector3.Distance(node.Position, target) < minDist) {
					targetNearest = node;
					minDist = Vector3.Distance(node.Position, target);
				}
			}

			if(originNearest == null || targetNearest == null) {
				Debug.LogError("Pathfind error. Either start or end is undefined");
				return new List<Vector3>();
			}
			// When both ends snap to the same node, the result is empty and does not even include
			// the origin.
			if(originNearest == targetNearest) {
				return new List<Vector3>();
			}

			var visited = new HashSet<Node>();
			var visitedFrom = new Dictionary<Node, Node>();

			var fringe = new Queue<Node>();
			fringe.Enqueue(originNearest);

			while(fringe.Count != 0) {
				Node currentNode = fringe.Dequeue();

				if(currentNode == targetNearest) {
					List<Node> sequence = new List<Node> { targetNearest };
					// Walks the predecessor map back from the target to the origin, then reverses
					// it into travel order.
					while(sequence.Last() != originNearest) {
						sequence.Add(visitedFrom[sequence.Last()]);
					}

					sequence.Reverse();

					List<Vector3> retVal = new List<Vector3>();
					// The first point is the exact origin, but the last point is the target's
					// nearest node, not the target itself.
					retVal.Add(origin);
					sequence.ForEach(n => retVal.Add(n.Position));
					return retVal;
				}

				// Breadth-first search gives the fewest hops, not the shortest distance.
				foreach(var neighbor in currentNode.Neighbors) {
					if(!visited.Contains(neighbor)) {
						visited.Add(neighbor);
						fringe.Enqueue(neighbor);
						visitedFrom.Add(neighbor, currentNode);
					}
				}
			}
			Debug.LogError("No path found btwn : " + originNearest.Name + " - " + targetNearest.Name);
			return new List<Vector3>();
		}

		private class Node {
			public Node(string name, Vector3 pos) {
				this.Name = name;
				this.Position = pos;
				Neighbors = new HashSet<Node>();
			}

			public string Name { get; private set; }
			public Vector3 Position { get; private set; }
			public HashSet<Node> Neighbors { get; private set; }

			private bool Equals(Node other) {
				return String.Equals(Name, other.Name) && Position.Equals(other.Position) && Equals(Neighbors, other.Neighbors);
			}

			public override bool Equals(object obj) {
				if(ReferenceEquals(null, obj)) {
					return false;
				}
				if(ReferenceEquals(this, obj)) {
					return true;
				}
				if(obj.GetType() != GetType()) {
					return false;
				}
				return Equals((Node)obj);
			}

			public override int GetHashCode() {
				unchecked {
					int hashCode = (Name != null ? Name.GetHashCode() : 0);
					hashCode = (hashCode * 397) ^ Position.GetHashCode();
					hashCode = (hashCode * 397) ^ (Neighbors != null ? Neighbors.GetHashCode() : 0);
					return hashCode;
				}
			}

			/// <summary>
			/// == compares names only, while Equals also compares position and the neighbour-set
			/// reference. HashSet uses Equals, but GetPath's comparisons use ==.
			/// </summary>
			public static bool operator == (Node a, Node b) {
				if (ReferenceEquals(a, b)) {
					return true;
				}
				if (((object)a == null) || ((object)b == null)) {
					return false;
				}
				return a.Name == b.Name;
			}
			public static bool operator != (Node a, Node b) {
				return !(a == b);
			}
		}

		private class Graph {
			public Graph() {
				Nodes = new HashSet<Node>();
			}

			public HashSet<Node> Nodes { get; private set; }

			/// <summary>
			/// Returns the first node with this name; when none exists, it logs and returns null.
			/// </summary>
			public Node GetNode(string name) {
				var retVal = Nodes.FirstOrDefault(n => n.Name == name);
				if(retVal == null) {
					Debug.LogError("Node not found with name : " + name);
				}
				return retVal;
			}
		}
	}
}
