using System;

namespace NeedfulThings.Sort
{
	public static class BubbleSort
	{
		/// <summary>
		/// Sortiert die Werte aufsteigend (Bubblesort), das übergebene Array bleibt unverändert
		/// </summary>
		/// <param name="param_i32_Liste">zu sortierende Werte</param>
		/// <returns>neues Array mit den Werten, kleinster zuerst</returns>
		public static int[] SortedList(int[] param_i32_Liste)
		{
			int[] i32_Sortiert = (int[])param_i32_Liste.Clone();
			int[] i32_Index = SortedListIndex(param_i32_Liste);
			for (int i = 0; i < i32_Index.Length; i++)
			{
				i32_Sortiert[i] = param_i32_Liste[i32_Index[i]];
			}
			return i32_Sortiert;
		}

		/// <summary>
		/// Liefert die Indizes der Werte in aufsteigend sortierter Reihenfolge (Bubblesort, gleiche Werte behalten ihre Reihenfolge)
		/// </summary>
		/// <param name="param_i32_Liste">zu sortierende Werte</param>
		/// <returns>Indizes in param_i32_Liste, Index des kleinsten Wertes zuerst</returns>
		public static int[] SortedListIndex(int[] param_i32_Liste)
		{
			int[] i32_Index = new int[param_i32_Liste.Length];
			for (int i = 0; i < i32_Index.Length; i++)
			{
				i32_Index[i] = i;
			}
			for (int i = i32_Index.Length - 1; i > 0; i--)
			{
				for (int j = 0; j < i; j++)
				{
					if (param_i32_Liste[i32_Index[j]] > param_i32_Liste[i32_Index[j + 1]])
					{
						int i32_Tausch = i32_Index[j];
						i32_Index[j] = i32_Index[j + 1];
						i32_Index[j + 1] = i32_Tausch;
					}
				}
			}
			return i32_Index;
		}
	}
}
