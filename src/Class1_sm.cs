/*
 * Static helpers that fill WinForms and C1FlexGrid-based controls with lookup rows from two
 * backend services, ep02_inq and sm_acdynsql. Each lookup method builds a one-column request
 * carrying code_class and passes it to EITuxedo.CallService. It acts only when the first result
 * block reports rows, except 下拉列表1, which checks the returned system flag instead. Results go into
 * a grid column's DataMap, a whole grid, or a GetDropDownChoice picker anchored on a combo box or
 * grid cell, whose chosen row is copied into the target controls. Apart from two SQL text fields,
 * no state is kept between calls, and a string BubbleSort sits alongside.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Linq;

using EI;
using EF;


using C1.Win.C1FlexGrid;

namespace IQ
{
    /// <summary>
    /// Every method is static and called per lookup, with no setup order. The int-returning methods
    /// all return 0 whatever the outcome, so callers cannot tell an empty result, a cancelled
    /// picker and a filled control apart by the return value.
    /// </summary>
    public  class Class1_sm
    {
        /// <summary>
        /// SQL text selecting storage codes and names from tsmdta4, with GROUP BY collapsing
        /// repeated code/name pairs into one row each.
        /// </summary>
        public static String  仓库代码="select stock_code as 库区代码,stock_name as  库区名称 from  tsmdta4 group by stock_code,stock_name";

       

        /// <summary>
        /// SQL text selecting carrier codes and names from tsmdta1, grouped so each distinct
        /// code/name pair appears once.
        /// </summary>
        public static String  承运商代码="select carry_company_code as 承运商代码, carry_company_name as 承运商名称 from tsmdta1 group by carry_company_code, carry_company_name";
        /// <summary>
        /// Loads code/description pairs for code_class from ep02_inq and installs them as the
        /// DataMap of grid column colname, so that column shows code_desc_1_content in place of the
        /// stored code. When the service returns no rows, the column's existing DataMap is left
        /// untouched.
        /// </summary>
        public static int tep0002_Hashtable ( String code_class ,EF.EFGrid grid,String colname)	
		{
            EI.EIInfo inBlock =new EI.EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EI.EIInfo outBlock1 = EI.EITuxedo.CallService("ep02_inq", inBlock);
            if (outBlock1.blk_info[0].Row > 0)
            {
                Hashtable dataMap = new Hashtable();
                // Result rows are read 1-based, from 1 through blk_info[0].Row inclusive.
                for (int icnt = 1; icnt <= outBlock1.blk_info[0].Row; icnt++)
                {
                    // Hashtable.Add throws ArgumentException on a repeated key, so a code returned
                    // twice for one code_class aborts the whole mapping before the DataMap is
                    // assigned.
                    dataMap.Add(outBlock1.GetColVal(icnt, "code"), outBlock1.GetColVal(icnt, "code_desc_1_content"));
                }
                // A new Hashtable replaces any earlier map on the column rather than merging into
                // it.
                grid.Cols[colname].DataMap = dataMap;
            }       
			return 0;
		}

        /// <summary>
        /// Same as tep0002_Hashtable but against sm_acdynsql, taking the key from result column 1
        /// and the displayed text from column 2 by position instead of by column name. Duplicate
        /// keys throw the same way.
        /// </summary>
        public static int acdynsql_Hashtable ( String code_class ,EF.EFGrid grid,String colname)	
		{
            EI.EIInfo inBlock =new EI.EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EI.EIInfo outBlock1 = EI.EITuxedo.CallService("sm_acdynsql", inBlock);
            if (outBlock1.blk_info[0].Row > 0)
            {
                Hashtable dataMap = new Hashtable();
                for (int icnt = 1; icnt <= outBlock1.blk_info[0].Row; icnt++)
                {
                    dataMap.Add(outBlock1.GetColVal(icnt, 1), outBlock1.GetColVal(icnt, 2));
                }
                grid.Cols[colname].DataMap = dataMap;
            }       
			return 0;
		}

        /// <summary>
        /// Returns column 1 of the first sm_acdynsql row for code_class, or an empty string when
        /// the service returns no rows. Any further rows are ignored.
        /// </summary>
        public static String getValue(String code_class)
        {
            String Remarks="";
            EI.EIInfo inBlock = new EI.EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EI.EIInfo outBlock = EI.EITuxedo.CallService("sm_acdynsql", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                Remarks = outBlock.GetColVal(1, 1);
            }
            return Remarks;
        }
        /// <summary>
        /// Copies the whole sm_acdynsql result into grid through GetBlockVal. On an empty result
        /// the grid is cut to a single row, so rows left from an earlier load do not linger.
        /// </summary>
        public static void getGrid(String code_class,EF.EFGrid grid)
        {
            EI.EIInfo inBlock = new EI.EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EI.EIInfo outBlock = EI.EITuxedo.CallService("sm_acdynsql", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                outBlock.GetBlockVal(grid);
            }
            else
                grid.Rows.Count = 1;
            return ;
        }


        /// <summary>
        /// For each user row of grid, looks up that row's colname value from outBlock1 among the
        /// sm_acdynsql codes (column 1) and writes the matching text (column 2) into the same grid
        /// cell. Example: outBlock1 row 2 holds "A" under colname, and sm_acdynsql row 3 is ("A",
        /// "Alpha"), so grid row 2, colname becomes "Alpha". Grid rows beyond outBlock1's row
        /// count, and values with no matching code, are left as they are.
        /// </summary>
        public static int acdynsql_SetCol ( string code_class, EFGrid grid ,String colname,EI.EIInfo outBlock1)	
		{
			int irow;
			int icode;
			int iblock;

			EIInfo inBlock = new EIInfo ();

			inBlock.SetColName ( 1 ,"code_class"  ); 
			inBlock.SetColVal ( 1 , "code_class" , code_class  );

			EIInfo outBlock = EITuxedo.CallService ( "sm_acdynsql" , inBlock) ;

			if(outBlock.blk_info[0].Row  >= 1 )
			{
				for(irow = 1 ; irow <= grid.EFUserRows ; irow ++ )
				{
					for(icode = 1 ; icode <= outBlock.blk_info[0].Row  ; icode ++ )
					{

						// The innermost loop scans every outBlock1 row, but only the iteration
						// where iblock equals irow can pass the test, so each grid row is compared
						// only with its own outBlock1 row.
						for(iblock = 1 ; iblock <= outBlock1.blk_info[0].Row  ; iblock ++ )
						{

							// CompareTo returning 0 means an exact string match. If several codes
							// match, each one writes in turn and the last match wins.
							if ( iblock == irow && outBlock1.GetColVal(iblock,colname).CompareTo(outBlock.GetColVal(icode,1))==0)
							{
                            grid.SetData(irow, colname, outBlock.GetColVal(icode,2));
							}
						}
												
					}
				}
            }
            return 0;
		}



        /// <summary>
        /// Opens a picker beside ComboBox over the sm_acdynsql rows and puts the chosen row's first
        /// column into the combo text. Closing the picker without a choice leaves the text
        /// unchanged.
        /// </summary>
        public static int 下拉列表(String code_class, EFComboBox ComboBox)
        {
            EIInfo inBlock = new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EIInfo outBlock = EITuxedo.CallService("sm_acdynsql", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                // The picker is given the first five result column names, colname[0] through
                // colname[4]. The code treats a return of -1 as no selection, and any other value
                // as a 1-based row for GetColVal.
                int icnt = outBlock.GetDropDownChoice(EF.EFFunction.EFGetRectangle(ComboBox), 10, outBlock.blk_info[0].colname[0],outBlock.blk_info[0].colname[1],outBlock.blk_info[0].colname[2],outBlock.blk_info[0].colname[3],outBlock.blk_info[0].colname[4]);
                if (icnt != -1)
                {
                    ComboBox.Text = outBlock.GetColVal(icnt, 1);
                    // Full-width vertical bars ｜ in the chosen value are turned into ASCII |
                    // before the text is kept.
                    ComboBox.Text = ComboBox.Text.Replace("｜", "|");
                }
            }
            return 0;
        }

        /// <summary>
        /// Grid-cell variant: the picker is placed at cell (e.Row, e.Col). Column 1 of the chosen
        /// row goes into both that cell and col_name, and column 3 goes into col_name2. Column 2 is
        /// not written anywhere.
        /// </summary>
        public static int  下拉列表(String code_class, EF.EFGrid Grid1,String col_name,String col_name2, RowColEventArgs e)
        {
            EIInfo inBlock = new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EIInfo outBlock = EITuxedo.CallService("sm_acdynsql", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                int icnt = outBlock.GetDropDownChoice(EF.EFFunction.EFGetRectangle(Grid1, e.Row, e.Col), 10, outBlock.blk_info[0].colname[0], outBlock.blk_info[0].colname[1], outBlock.blk_info[0].colname[2], outBlock.blk_info[0].colname[3], outBlock.blk_info[0].colname[4]);
                if (icnt != -1)
                {
                    Grid1[e.Row, e.Col] = outBlock.GetColVal(icnt, 1);
                    Grid1[e.Row, col_name] = outBlock.GetColVal(icnt, 1);
                    Grid1[e.Row,col_name2]=outBlock.GetColVal(icnt,3);
                }
            }
            return 0;
        }

        /// <summary>
        /// Grid-cell variant that writes column 1 to the clicked cell and column 2 to col_name in
        /// the same row.
        /// </summary>
        public static int 下拉列表(String code_class, EF.EFGrid Grid1,String col_name,RowColEventArgs e)
        {
            EIInfo inBlock =new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EIInfo outBlock = EITuxedo.CallService("sm_acdynsql", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
			    int icnt = outBlock.GetDropDownChoice ( EF.EFFunction.EFGetRectangle( Grid1,e.Row , e.Col),10, outBlock.blk_info[0].colname[0],outBlock.blk_info[0].colname[1],outBlock.blk_info[0].colname[2],outBlock.blk_info[0].colname[3],outBlock.blk_info[0].colname[4]);
                if (icnt != -1 )
                {
                    Grid1[e.Row, e.Col] = outBlock.GetColVal(icnt, 1);
                    Grid1[e.Row, col_name] = outBlock.GetColVal(icnt, 2);
                    // Marks the edited row by setting its check_option cell; the grid must have a
                    // column of that name.
                    Grid1[e.Row, "check_option"] = true;
                }
            }
            return 0;
        }

        /// <summary>
        /// Refills ComboBox.Items with the first result column of every sm_acdynsql row, without
        /// showing a picker.
        /// </summary>
        public static int 下拉列表1(String code_class, EF.EFComboBox ComboBox)
        {
            EI.EIInfo inBlock =new EIInfo();
            // Clearing before the call means a failed call leaves the list empty rather than
            // showing stale entries.
            ComboBox.Items.Clear();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EI.EIInfo outBlock = EITuxedo.CallService("sm_acdynsql", inBlock);
            EIInfo.eiinfo_sys eis = outBlock.GetSys();			
            // Only a system flag of 0 lets the items be added; any other flag returns with the
            // list already cleared.
            if(eis.flag == 0)
            {	
                 ComboBox.Items.Clear();
                // This loop runs 0-based through the indexer outBlock[row, column name], unlike
                // the GetColVal loops elsewhere, which start at 1.
                for(int icnt=0; icnt < outBlock.blk_info[0].Row; icnt ++ )
                {
                    ComboBox.Items.Add(outBlock[icnt, outBlock.blk_info[0].colname[0]]);
                    
                }
            }	
            return 0;
        }

        /// <summary>
        /// ep02_inq version of the combo picker, offering the named columns code and
        /// code_desc_1_content. The chosen code becomes the combo text; no bar replacement is
        /// applied here.
        /// </summary>
        public static int 读取值集代码(String code_class, EF.EFComboBox ComboBox)
        {
            EIInfo inBlock = new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EIInfo outBlock = EITuxedo.CallService("ep02_inq", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                int icnt = outBlock.GetDropDownChoice(EF.EFFunction.EFGetRectangle(ComboBox), 10, "code", "code_desc_1_content");
			    if( icnt != -1 )
			    {
				    ComboBox.Text =outBlock.GetColVal(icnt,"code");
			    }
            }
            return 0;
        }

        /// <summary>
        /// As the overload above, and additionally shows the chosen code_desc_1_content in ListName
        /// through EFEnterText.
        /// </summary>
        public static int 读取值集代码(String code_class, EF.EFComboBox ComboBox,EF.EFLabelText ListName)
        {
            EIInfo inBlock = new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EIInfo outBlock = EITuxedo.CallService("ep02_inq", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                int icnt = outBlock.GetDropDownChoice(EF.EFFunction.EFGetRectangle(ComboBox), 10, "code", "code_desc_1_content");
			    if( icnt != -1 )
			    {
				    ComboBox.Text =outBlock.GetColVal(icnt,"code");
				    ListName.EFEnterText = outBlock.GetColVal(icnt,"code_desc_1_content");
			    }
            }
            return 0;
        }

        /// <summary>
        /// Same as the EFLabelText overload, writing the description into an EFLabel's Text.
        /// </summary>
        public static int 读取值集代码(String code_class, EF.EFComboBox ComboBox, EF.EFLabel ListName)
        {
            EIInfo inBlock = new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EIInfo outBlock = EITuxedo.CallService("ep02_inq", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                int icnt = outBlock.GetDropDownChoice(EF.EFFunction.EFGetRectangle(ComboBox), 10, "code", "code_desc_1_content");
			    if( icnt != -1 )
			    {
				    ComboBox.Text = outBlock.GetColVal(icnt, "code");
				    ListName.Text = outBlock.GetColVal(icnt, "code_desc_1_content");
			    }
            }
            return 0;
        }

        /// <summary>
        /// Same again, with the description going to an EFTextBox.
        /// </summary>
        public static int 读取值集代码(String code_class, EF.EFComboBox ComboBox, EF.EFTextBox ListName)
        {
            EIInfo inBlock = new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EIInfo outBlock = EITuxedo.CallService("ep02_inq", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                int icnt = outBlock.GetDropDownChoice(EF.EFFunction.EFGetRectangle(ComboBox), 10, "code", "code_desc_1_content");
			    if( icnt != -1 )
			    {
                    ComboBox.Text = outBlock.GetColVal(icnt, "code");
                    ListName.Text = outBlock.GetColVal(icnt, "code_desc_1_content");
			    }
            }
            return 0;
        }
        /// <summary>
        /// Grid-cell version of the ep02_inq picker. It stores the chosen code in the clicked cell
        /// and sets that row's check_option to true.
        /// </summary>
        public static int 读取值集代码(String code_class, EF.EFGrid Grid1,RowColEventArgs e)
        {
            EIInfo inBlock = new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EIInfo outBlock = EITuxedo.CallService("ep02_inq", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                int icnt = outBlock.GetDropDownChoice(EF.EFFunction.EFGetRectangle(Grid1,e.Row , e.Col), 10, "code", "code_desc_1_content");
			    if( icnt != -1 )
			    {
				    Grid1[e.Row, e.Col] = outBlock.GetColVal(icnt, "code");
				    Grid1[e.Row, "check_option"] = true;
			    }
            }
            return 0;
        }

        /// <summary>
        /// sm_acdynsql picker filling ComboBox from column 1, with bars normalised, and ListName's
        /// EFEnterText from column 2.
        /// </summary>
        public static int 下拉列表(String code_class, EF.EFComboBox ComboBox, EF.EFLabelText ListName)
        {
            EIInfo inBlock = new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EIInfo outBlock = EITuxedo.CallService("sm_acdynsql", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                int icnt = outBlock.GetDropDownChoice(EF.EFFunction.EFGetRectangle(ComboBox), 10, outBlock.blk_info[0].colname[0], outBlock.blk_info[0].colname[1], outBlock.blk_info[0].colname[2], outBlock.blk_info[0].colname[3], outBlock.blk_info[0].colname[4]);
			    if( icnt != -1 )
			    {
                ComboBox.Text = outBlock.GetColVal(icnt, 1);
                ComboBox.Text = ComboBox.Text.Replace("｜", "|");
				    ListName.EFEnterText =outBlock.GetColVal(icnt,2);
			    }
            }
            return 0;
        }




        /// <summary>
        /// Same as above, but the column 2 text goes to an EFLabel.
        /// </summary>
        public static int 下拉列表(String code_class, EF.EFComboBox ComboBox,EF.EFLabel ListName)
        {
            EIInfo inBlock = new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EIInfo outBlock = EITuxedo.CallService("sm_acdynsql", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                int icnt = outBlock.GetDropDownChoice(EF.EFFunction.EFGetRectangle(ComboBox), 10, outBlock.blk_info[0].colname[0], outBlock.blk_info[0].colname[1], outBlock.blk_info[0].colname[2], outBlock.blk_info[0].colname[3], outBlock.blk_info[0].colname[4]);
			    if( icnt != -1 )
			    {
                ComboBox.Text = outBlock.GetColVal(icnt, 1);
                ComboBox.Text = ComboBox.Text.Replace("｜", "|");
                ListName.Text = outBlock.GetColVal(icnt, 2);
			    }
            }
            return 0;
        }


        /// <summary>
        /// Same as above, but the column 2 text goes to an EFTextBox.
        /// </summary>
        public static int 下拉列表(String code_class, EF.EFComboBox ComboBox,EF.EFTextBox ListName)
        {
            EIInfo inBlock = new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EIInfo outBlock = EITuxedo.CallService("sm_acdynsql", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                int icnt = outBlock.GetDropDownChoice(EF.EFFunction.EFGetRectangle(ComboBox), 10, outBlock.blk_info[0].colname[0], outBlock.blk_info[0].colname[1], outBlock.blk_info[0].colname[2], outBlock.blk_info[0].colname[3], outBlock.blk_info[0].colname[4]);
			    if( icnt != -1 )
			    {
				    ComboBox.Text = outBlock.GetColVal(icnt,1);
				    ComboBox.Text = ComboBox.Text.Replace("｜","|");
				    ListName.Text = outBlock.GetColVal(icnt,2);
			    }
            }
			return 0;
		}
        /// <summary>
        /// Grid-cell sm_acdynsql picker writing column 1 into the clicked cell and flagging
        /// check_option. No bar replacement is applied to the cell value.
        /// </summary>
        public static int 下拉列表(String code_class, EF.EFGrid Grid1, RowColEventArgs e)
        {
            EIInfo inBlock = new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EIInfo outBlock = EITuxedo.CallService("sm_acdynsql", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                int icnt = outBlock.GetDropDownChoice(EF.EFFunction.EFGetRectangle(Grid1, e.Row, e.Col), 10, outBlock.blk_info[0].colname[0], outBlock.blk_info[0].colname[1], outBlock.blk_info[0].colname[2], outBlock.blk_info[0].colname[3], outBlock.blk_info[0].colname[4]);
			    if( icnt != -1 )
			    {
				    Grid1[e.Row, e.Col] = outBlock.GetColVal(icnt,1);
				    Grid1[e.Row, "check_option"] = true;
			    }
            }
            return 0;
        }

        /// <summary>
        /// Combo picker that also spreads columns 2 and 3 of the chosen row into two text boxes.
        /// </summary>
        public static int 下拉列表2(String code_class, EF.EFComboBox ComboBox,EF.EFTextBox ListName1,EF.EFTextBox ListName2)
        {
            EIInfo inBlock =new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EIInfo outBlock = EITuxedo.CallService("sm_acdynsql", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                int icnt = outBlock.GetDropDownChoice(EF.EFFunction.EFGetRectangle(ComboBox), 10, outBlock.blk_info[0].colname[0], outBlock.blk_info[0].colname[1], outBlock.blk_info[0].colname[2], outBlock.blk_info[0].colname[3], outBlock.blk_info[0].colname[4]);
			    if( icnt != -1 )
			    {
				    ComboBox.Text = outBlock.GetColVal(icnt,1);
				    ComboBox.Text = ComboBox.Text.Replace("｜","|");
				    ListName1.Text = outBlock.GetColVal(icnt,2);
				    ListName2.Text = outBlock.GetColVal(icnt,3);
			    }
            }
			return 0;
		}
				
        /// <summary>
        /// Fills ComboBox and ListName straight from the first sm_acdynsql result, with no picker,
        /// using colname[0] and colname[1]. With no rows, both controls keep their current text.
        /// </summary>
        public static int 初始默认值( String code_class,EF.EFComboBox  ComboBox,EF.EFTextBox ListName )
        {
            EIInfo inBlock = new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EIInfo outBlock = EITuxedo.CallService("sm_acdynsql", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                ComboBox.Text = outBlock.GetColVal(1, 1, outBlock.blk_info[0].colname[0]);
                ListName.Text = outBlock.GetColVal(1, 1, outBlock.blk_info[0].colname[1]);
            }
            return 0;
        }

        /// <summary>
        /// Single-control form of the default fill: only ComboBox text is set from colname[0].
        /// </summary>
        public static int 初始默认值( String code_class,EF.EFComboBox  ComboBox)
        {
            EIInfo inBlock = new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EIInfo outBlock = EITuxedo.CallService("sm_acdynsql", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                ComboBox.Text = outBlock.GetColVal(1, 1, outBlock.blk_info[0].colname[0]);
            }
            return 0;
        }
        /// <summary>
        /// Combo picker that copies columns 2 through 5 of the chosen row into four text boxes in
        /// order. Column 1, with bars normalised, goes to the combo.
        /// </summary>
        public static int 下拉列表(String code_class, EF.EFComboBox ComboBox, EF.EFTextBox ListName, EF.EFTextBox ListName2, EF.EFTextBox ListName3, EF.EFTextBox ListName4)
        {
            EIInfo inBlock = new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EIInfo outBlock = EITuxedo.CallService("sm_acdynsql", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                int icnt = outBlock.GetDropDownChoice(EF.EFFunction.EFGetRectangle(ComboBox), 10, outBlock.blk_info[0].colname[0], outBlock.blk_info[0].colname[1], outBlock.blk_info[0].colname[2], outBlock.blk_info[0].colname[3], outBlock.blk_info[0].colname[4]);
			    if( icnt != -1 )
			    {
				    ComboBox.Text = outBlock.GetColVal(icnt,1);
				    ComboBox.Text = ComboBox.Text.Replace("｜","|");
				    ListName.Text = outBlock.GetColVal(icnt,2);
				    ListName2.Text =outBlock.GetColVal(icnt,3);
				    ListName3.Text = outBlock.GetColVal(icnt,4);
				    ListName4.Text = outBlock.GetColVal(icnt,5);
			    }
            }
			return 0;
		}
        /// <summary>
        /// Default fill that also replaces ComboBox.Items with the one value it sets. Afterwards
        /// the list holds only the defaulted entry.
        /// </summary>
        public static int 初始默认值(String code_class,EF.EFComboBox  ComboBox,EF.EFTextBox ListName,object sender )
        {
            EIInfo inBlock = new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
           
            EIInfo outBlock = EITuxedo.CallService("sm_acdynsql", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                // Clearing first keeps the list at exactly one item even when this runs
                // repeatedly.
                ComboBox.Items.Clear();
                ComboBox.Items.Add(outBlock.GetColVal(1, 1, outBlock.blk_info[0].colname[0]));
                ComboBox.Text = outBlock.GetColVal(1, 1, outBlock.blk_info[0].colname[0]);
                ListName.Text = outBlock.GetColVal(1, 1, outBlock.blk_info[0].colname[1]);
            }
            
            return 0;

        }
		

        /// <summary>
        /// Picker variant that makes the chosen column 1 value the combo's only item and writes it
        /// to the sender control's Text. Casting sender to Control throws InvalidCastException if
        /// sender is not a control.
        /// </summary>
        public static int 下拉列表(String code_class, EF.EFComboBox ComboBox, EF.EFTextBox ListName, object sender)
        {
            EIInfo inBlock = new EIInfo();
            inBlock.SetColName(1, "code_class");
            inBlock.SetColVal(1, "code_class", code_class);
            EIInfo outBlock = EITuxedo.CallService("sm_acdynsql", inBlock);
            if (outBlock.blk_info[0].Row > 0)
            {
                int icnt = outBlock.GetDropDownChoice(EF.EFFunction.EFGetRectangle(ComboBox), 10, outBlock.blk_info[0].colname[0], outBlock.blk_info[0].colname[1], outBlock.blk_info[0].colname[2], outBlock.blk_info[0].colname[3], outBlock.blk_info[0].colname[4]);
			    if( icnt != -1 )
			    {
				    // The bar replacement further down reads ComboBox.Text, so it affects the
				    // chosen value only when sender is that same combo box.
				    ComboBox.Items.Clear();
				    ComboBox.Items.Add(outBlock.GetColVal(icnt,1));
				    ((Control)sender).Text = outBlock.GetColVal(icnt,1);
				    ComboBox.Text = ComboBox.Text.Replace("｜","|");
				    ListName.Text = outBlock.GetColVal(icnt,2);
			    }
            }
			return 0;
		}


        /// <summary>
        /// Sorts R in place into ascending CompareTo order. Each outer pass bubbles the smallest
        /// remaining string down to index i. A null element throws NullReferenceException when it
        /// reaches the left side of CompareTo. An empty array returns at once.
        /// </summary>
        public static void BubbleSort(string[] R)
        {
            int i, j;
            string temp;
            bool exchange;
            for (i = 0; i < R.Length; i++) 
            {
                exchange = false; 
                // Example with {"c","a","b"}: pass 0 swaps "a" past "c", giving {"a","c","b"}.
                // Pass 1 swaps "b" and "c", giving {"a","b","c"}. Pass 2 runs no comparisons and
                // so exits.
                for (j = R.Length - 2; j >= i; j--)
                {
                    if (R[j + 1].CompareTo(R[j]) == -1) 
                    {
                        temp = R[j + 1];
                        R[j + 1] = R[j];
                        R[j] = temp;
                        exchange = true; 
                    }
                }
                // A pass with no swaps means the array is already in order, so the remaining
                // passes are skipped.
                if (!exchange)
                    return;
            }
        }






    }
}
