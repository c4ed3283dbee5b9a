// Stand-in for the UI widgets asset's ComboBox: a list of strings with one selected, shown in Current (if set).
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UIWidgets
{
	public class ComboBox : UIBehaviour
	{
		public Text Current;

		private ObservableList<string> _dataSource = new ObservableList<string>();
		private int _selectedIndex = -1;

		public ObservableList<string> DataSource
		{
			get => _dataSource;
			set
			{
				_dataSource = value ?? new ObservableList<string>();
				SelectedIndex = _selectedIndex;
			}
		}

		/// <summary>-1 when nothing is selected; an index outside DataSource selects nothing.</summary>
		public int SelectedIndex
		{
			get => _selectedIndex;
			set
			{
				_selectedIndex = value >= 0 && value < _dataSource.Count ? value : -1;
				if (Current != null)
					Current.text = _selectedIndex < 0 ? "" : _dataSource[_selectedIndex];
			}
		}
	}
}
