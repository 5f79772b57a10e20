using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out the active children in a centred grid of rows or columns, with children that don't fit
/// the grid placed as leftovers.
/// </summary>
public class RankMyRectTransforms : MonoBehaviour {

	//Use the Grid to set the cell size.
	//List all of the RectTransform children and resize them in the units stipulated by the grid
	public List<RectTransform> objects = new List<RectTransform>();

	public int rows, columns;
	public float buttonHeight, buttonLength, verticalSpacing, horizontalSpacing;
	private int childCount;
	//I do not like the idea of leftovers being attached to a smaller button. This sorts the array of children by rows, but by starting at the end of 1 row to position the extra elements.
	public bool ExtraRowForLeftovers = true;
	public bool leftoversGetCentered = false;

	private int maxNumberOfObjects;

	public void SortByRows()
	{
		objects.Clear();
		maxNumberOfObjects = 0;

		//Get the transforms of each of the children
		for (int i = 0; i < transform.childCount; i++)
		{
			//If a button is not active, it should not be in the list of positionable objects that are included in the calculation
			if (transform.GetChild(i).gameObject.activeSelf)
			{
				objects.Add(transform.GetChild(i) as RectTransform);
			}

			//Regardless of which buttons are active the "maxNumber" should be counted, such that the horizontal position is aligned correctly.
			maxNumberOfObjects++;
		}

		childCount = objects.Count;
		//"Ghost buttons" are added to the number of spaces contained in the layout to displace the buttons not active towards the center.
		int ghostButtonCount = maxNumberOfObjects - childCount;
		float gridHSpacing = horizontalSpacing + (ghostButtonCount * horizontalSpacing);


		//Assign each of them their own coordinates on the map, store them as firstRow, secondRow, thirdRow
		int x = Mathf.FloorToInt(childCount / rows);
		for (int i = 0; i < rows; i++)
		{
			//Row sequencing on the vertical position of the object, by subtracting button length and spacing together to the magnitude of the additive number, we enter the edges of the surface.
			float VPos = (-(buttonHeight + verticalSpacing) * i) - (buttonHeight / 2F);
			//By doubling the buttonHeight and stacking verticalSpacing we move the first row considerably upwards, allowing the remaining elements to occupy it.
			VPos += (buttonHeight * rows / 2F);
			//The offset to the center should account for the space between the buttons, remember that the spacing should only contemplate from the second row onwards.
			VPos += (verticalSpacing * (rows -1) / 2F);

			for (int j = 0; j < x; j++)
			{
				//Calculate the length
				float HPos = (buttonLength + gridHSpacing) * j + (buttonLength / 2F);
				//Subtract twice buttonLength as to move to the edges of the object
				HPos -= (buttonLength * x / 2F);
				//Offset to account for number of spaces between all elements in the horizontal range
				HPos -= (gridHSpacing * (x - 1) / 2F);
				// Children fill the grid row by row in sibling order.
				int GameObjectIndex = j + (i * x);
				//Assign
				objects[GameObjectIndex].localPosition = new Vector3(HPos, VPos, 0);
			}
		}
		//If an extra row is added, the leftovers are placed in a new row below the last regular row
		if (ExtraRowForLeftovers)
		{
			int leftover = 0;
			while (((x * rows) + leftover) < objects.Count)
			{
				leftover++;
				float HPos = (buttonLength + gridHSpacing) * (leftover - 1) + (buttonLength / 2F);
				// The leftover row is centred using childCount % rows, which matches the number of
				// leftovers only when x equals rows.
				HPos -= (buttonLength * (childCount % rows) / 2F);
				HPos -= (gridHSpacing * ((childCount % rows) - 1) / 2F);
				//Assign the vertical height to the last of the rows that are regularly configured so that the extra element is moved towards the horizontal instead of being at the center
				//If you were horizontally challenged, you would stack the remainer of the button at the back(or leftovers in this case)
				float VPos = objects[rows * x-x].localPosition.y - buttonHeight - verticalSpacing;
				objects[(x * rows) + leftover-1].localPosition = new Vector3(HPos, VPos, 0);
			}
		}
		else
		{
			//Deals with the leftovers when adding an extra row is not preferable.
			//This will only work with buttons being greater than the amount that applies per row
			int leftoverBehaviourOption = childCount - x - (childCount % rows);
			//The leftovers take the y position of the share number object on each row
			float yPos = objects[leftoverBehaviourOption].localPosition.y;
			for (int i = 0; i < (childCount-leftoverBehaviourOption); i++)
			{
				float xPos = (buttonLength + gridHSpacing) * (i) + (buttonLength / 2F);
				if (leftoversGetCentered)
                {
					xPos -= (buttonLength * ((x) + childCount % rows) / 2F);
					xPos -= (horizontalSpacing * (((x) + childCount % rows) - 1) / 2F);
				}
				else
                {
					xPos -= (buttonLength * (x) / 2F);
					xPos -= (horizontalSpacing * ((x) - 1) / 2F);
				}
				
				objects[leftoverBehaviourOption + i].localPosition = new Vector3(xPos, yPos, 0);
			}
			
		}

	}

	public void SortByColumns()
	{
		//Get the transforms of each of the children
		//Assign each of them their own coordinates on the map
		int x = Mathf.FloorToInt(objects.Count / columns);
		for (int i = 0; i < columns; i++)
		{
			//Column sequencing on the horizontal position of the object, by adding the verticalSpacing and subtracting the button height via the columns variable we move the buttons to the appropriate column.
			float HPos = ((buttonLength + horizontalSpacing) * i) + (buttonLength / 2F);
			HPos -= (buttonLength * columns / 2F);
			HPos -= (horizontalSpacing * (columns - 1) / 2F);
			for (int j = 0; j < x; j++)
			{
				//Calculate the height, remember each vertical calculation belongs to a different column.
				float VPos = -((buttonHeight + verticalSpacing) * j) - (buttonHeight / 2F);
				VPos += (buttonHeight * (x) / 2F);
				VPos += (verticalSpacing * ((x) - 1) / 2F);
				int slot = (j + (i * (x)));
				//Assign
				objects[slot].localPosition = new Vector3(HPos, VPos, 0);
			}
		}
		int leftover = 0;
		//Deals with the leftovers
		while (((x * columns) + leftover) < objects.Count)
		{
			leftover++;

			// This value is used only when leftoversGetCentered is false.
			float HPos = x > 0 ? objects[(leftover) * (x) - 1].localPosition.x
				: ((buttonLength + horizontalSpacing) * (leftover - 1)) + (buttonLength / 2F) - (buttonLength * columns / 2F) - (horizontalSpacing * (columns - 1) / 2F);
			if (leftoversGetCentered)
			{
				HPos = ((buttonLength + horizontalSpacing) * (leftover - 1)) + (buttonLength / 2F);
				HPos -= (buttonLength * ((childCount % (float)columns)) / 2F);
				HPos -= (horizontalSpacing * ((childCount % (float)columns) - 1) / 2F);

				
			}
			float VPos = x > 0 ? objects[(leftover) * (x) - 1].localPosition.y - buttonHeight - verticalSpacing : 0F;

			objects[(x * columns) + leftover - 1].localPosition = new Vector3(HPos, VPos, 0);
		}
	}

}
