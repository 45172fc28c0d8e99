/*
 * Builds a fixed tree of game scenes once and answers which scene is the parent of a given scene.
 * ScenesNode holds a scene value, a parent link and a list of children, and AddChild keeps both
 * links in step. Build must run before FindParentScenesWithScenes searches the tree breadth-first
 * from its root.
 */
using System.Collections.Generic;

// Generate the nav tree for determine user back button behavior
public class ScenesMap {
	/// <summary>
	/// Root of the tree. Null means Build has not run yet, which isBuilt reports and which Build
	/// checks to avoid rebuilding.
	/// </summary>
	private static ScenesNode startNode = null;
	
	public static bool isBuilt()
	{
		if (startNode != null)
			return true;
		return false;
	}
	public static void Build()
	{
		if (startNode != null)
			return;
		
		ScenesNode iNode = new ScenesNode (Scenes.INITDB);
		ScenesNode tNode = new ScenesNode (Scenes.TITLE);

		ScenesNode psNode = new ScenesNode (Scenes.PHOTOSHOT);
		
		ScenesNode clNode = new ScenesNode (Scenes.CLOSET);
		ScenesNode hNode = new ScenesNode (Scenes.HOME);
        ScenesNode fhNode = new ScenesNode(Scenes.FRIENDSHOME);
        hNode.AddChild(fhNode);
		hNode.AddChild (clNode);
		hNode.AddChild (psNode);

		ScenesNode mgNode = new ScenesNode (Scenes.MINIGAME);
		ScenesNode mgcmNode = new ScenesNode (Scenes.MINIGAMECLOTHMATCH);
		ScenesNode mgcdNode = new ScenesNode (Scenes.MINIGAMECOINDROP);
		mgNode.AddChild (mgcmNode);
		mgNode.AddChild (mgcdNode);


		ScenesNode bfNode = new ScenesNode (Scenes.BOYFRIEND);
		ScenesNode bfmNode = new ScenesNode (Scenes.BOYFRIENDMAP);

		ScenesNode jbNode = new ScenesNode (Scenes.JOB);

		ScenesNode shopNode = new ScenesNode (Scenes.SHOP);

		ScenesNode strtNode = new ScenesNode (Scenes.STREET);
		strtNode.AddChild (hNode);
		strtNode.AddChild (bfNode);
		strtNode.AddChild (bfmNode);
		strtNode.AddChild (jbNode);
		strtNode.AddChild (mgNode);
		strtNode.AddChild (shopNode);

		tNode.AddChild (strtNode);
		iNode.AddChild (tNode);
		
		startNode = iNode;
	}
	/// <summary>
	/// Searches breadth-first from the root. For example, SHOP returns STREET, while INITDB returns
	/// NONE because it has no parent. A scene absent from the tree also gives NONE.
	/// </summary>
	public static Scenes FindParentScenesWithScenes (Scenes currentScenes)
	{
		if(  currentScenes.Equals(Scenes.NONE))
			return Scenes.NONE;
		
		List <ScenesNode> sns = new List<ScenesNode>();
		sns.Add (startNode);
		
		while(sns.Count >0)
		{
			ScenesNode node = sns [0];
			if(node.values == currentScenes)
			{
				if(node.parent != null)
					return node.parent.values;
				else
					return Scenes.NONE;
			}
			if(node.hasChild())
			{
				foreach(ScenesNode cn in node.childNodes)
				{
					sns.Add(cn);
				}
			}
			sns.Remove(node);
		}
		
		return Scenes.NONE;
	}
	
	
}

public class ScenesNode
{
	public Scenes values;
	public ScenesNode parent;
	public List <ScenesNode> childNodes;

	private ScenesNode ()
		{
		}
	
	public ScenesNode (Scenes index)
	{
		this.values = index;
		childNodes = new List <ScenesNode>();
	}

	public void AddChild (ScenesNode child)
	{
		child.parent = this;
		childNodes.Add (child);
	}
	
	public  void removeChild(ScenesNode child)
	{
		foreach(ScenesNode cn in childNodes)
		{
			if(cn.values.Equals(child.values))
			{
				// Removes only the first child with the same scene value. The break is needed
				// because changing the list inside foreach would throw on the next step.
				childNodes.Remove(cn);
				break;
			}
		}
	}
	
	public bool hasChild()
	{
		if( childNodes != null && childNodes.Count >0 )
			return true;
		return false;
	}
}
