/*
 * Shows achievement definitions from AchievementsManager as pages in a grid, with previous and
 * next buttons and a page label. The number of cells per page comes from how many rows of cells
 * fit in the parent container's height, times the grid's column count. Awake stores the grid's
 * spacing and padding as set up, and RecalculateGridSpacing always works from those stored values.
 * Show resets to the first page and draws it. Each button press moves the page within range and
 * then redraws the grid from scratch.
 */
using System;
using System.Collections.Generic;
using DiceRPG.ServiceModel.Types.Definition;
using UnityEngine;
using UnityEngine.UI;

public class AchievementDialogPanel : MonoBehaviour, IPageControl<AchievementDefinition>
{
	[SerializeField] GridLayoutGroup _grid;
	[SerializeField] GameObject _achievementCell;
	[SerializeField] GameObject _parentContainer;
	/// <summary>
	/// Taken from the grid in Awake, before any recalculation changes it, so repeated
	/// recalculations do not pile extra spacing on top of earlier ones.
	/// </summary>
	Vector2 _defaultSpacing;
	RectOffset _defaultPadding;

	[SerializeField] Button _previousButton;
	[SerializeField] Button _nextButton;
	[SerializeField] Text _pagesText;
	public int currentPage { get; private set; }

	public void GoToNextPage(IList<AchievementDefinition> items)
	{
		// Stops at the last page. With an empty list there are zero pages, so the page stays at 0.
		if (currentPage < GetMaxPages(items) - 1) {
			currentPage++;
		}
	}

	public void GoToPreviousPage()
	{
		if (currentPage > 0) {
			currentPage--;
		}
	}

	public int GetElementsPerPage()
	{
		int columns = _grid.constraintCount; //constraintCount = columns
		Rect rect = _parentContainer.GetComponent<RectTransform>().rect;
		// Counts only whole rows. For example, height 600, vertical padding 20, cell height 100
		// and spacing 10 give 580 / 110 = 5.27, so 5 rows. With 3 columns that is 15 cells.
		int rows = (int)((rect.height - _defaultPadding.vertical) / (_grid.cellSize.y + _defaultSpacing.y));
		return rows * columns;
	}

	void RecalculateGridSpacing()
	{
		int columns = _grid.constraintCount; //constraintCount = columns
		int rows = GetElementsPerPage() / columns;
		// Leftover height is spread across the rows, and half of one row's share goes to the top
		// padding. For example, 600 - 5 * 110 - 20 = 30 gives spacing 10 + 6 and a top of 20 + 3.
		float extraSpace = _parentContainer.GetComponent<RectTransform>().rect.height - (rows * (_grid.cellSize.y + _defaultSpacing.y)) - _defaultPadding.vertical;
		if (extraSpace > 0) {
			float spacing = extraSpace / rows;
			_grid.spacing = new Vector2(_grid.spacing.x, _defaultSpacing.y + spacing);
			float top = _defaultPadding.top + spacing / 2f;
			_grid.padding.top = (int)top;
		}
	}

	public int GetPageStartElement(int page)
	{
		return page * GetElementsPerPage();
	}

	public int GetMaxPages(IList<AchievementDefinition> items)
	{
		// Rounds up so a partial page still counts. For example, 16 items at 15 per page make 2
		// pages.
		return (int)Math.Ceiling((double)items.Count / GetElementsPerPage());
	}

	void OnPreviousButtonPressed()
	{
		GoToPreviousPage();
		DisplayPage();
	}

	void OnNextButtonPressed()
	{
		GoToNextPage(AchievementsManager.GetManager().Definitions);
		DisplayPage();
	}

	void Awake()
	{
		if (_previousButton != null) {
			_previousButton.onClick.AddListener(OnPreviousButtonPressed);
		}

		if (_nextButton != null) {
			_nextButton.onClick.AddListener(OnNextButtonPressed);
		}

		_defaultSpacing = _grid.spacing;
		_defaultPadding = new RectOffset(_grid.padding.left, _grid.padding.right, _grid.padding.top, _grid.padding.bottom);
		RecalculateGridSpacing();
	}

	void OnDestroy()
	{
		if (_previousButton != null) {
			_previousButton.onClick.RemoveListener(OnPreviousButtonPressed);
		}

		if (_nextButton != null) {
			_nextButton.onClick.RemoveListener(OnNextButtonPressed);
		}
	}

	void DisplayPage()
	{
		var achievements = AchievementsManager.GetManager().Definitions;
		if (_grid != null) {
			// Clears the cells of the previous page before the current page is built.
			foreach (Transform child in _grid.transform) {
				Destroy(child.gameObject);
			}

			int elementsPerPage = GetElementsPerPage();
			int pageStartElement = GetPageStartElement(currentPage);
			if (achievements != null && achievements.Count > 0) {
				for (int i = pageStartElement; i < achievements.Count; i++) {
					AchievementDefinition achievement = achievements[i];
					if (achievement != null) {
						// Counts the free slots left on this page. Null entries are skipped
						// without using up a slot.
						if (elementsPerPage == 0) {
							break;
						}

						elementsPerPage--;
						var newAchievementCell = Instantiate(_achievementCell);
						if (newAchievementCell != null) {
							newAchievementCell.transform.SetParent(_grid.transform);
							newAchievementCell.transform.localPosition = Vector3.zero;
							newAchievementCell.transform.localScale = Vector3.one;
							var achievementCell = newAchievementCell.GetComponent<AchievementViewUI>();
							if (achievementCell != null) {
								achievementCell.Load(achievement);
							}
						}
					}
				}
			}

			// The Min keeps the label from showing a page past the total. With no items it reads
			// "0 / 0".
			_pagesText.text = string.Format("{0} / {1}", Mathf.Min(currentPage + 1, GetMaxPages(achievements)), GetMaxPages(achievements));
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);
		RecalculateGridSpacing();
		// Each time the panel opens it starts again at the first page.
		currentPage = 0;
		DisplayPage();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
