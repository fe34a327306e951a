/*
 * Holds the editor state of a two-sided tile layout tool. Each side has a list of grid cells, and
 * each cell carries a row, a column, a comma-separated list of numbers, a color and a block index.
 * The editing calls change _Dic, keep _LeftIndex and _RightIndex in step, and pass the side's
 * highest row to UIGMTools through UpdateBiLi. For output, GetDatasUsedChang merges cells that
 * share a number into one sized block entry. IsCheckDatas then compares the numbers on the two
 * sides and appends any missing ones to a plain entry. One lazily created instance holds all of
 * this state, and Init reloads the saved templates from PlayerPrefsManager when the tool opens.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGMToolsManager
{
    /// <summary>
    /// Cells of each side, keyed by side. GetDatas hands out this same list, so a caller that
    /// changes it changes the stored state. A missing key and an empty list both read as no cells.
    /// </summary>
    public Dictionary<CommonEnum.DirectionType, List<GMToolsData>> _Dic = new Dictionary<CommonEnum.DirectionType, List<GMToolsData>>();
    /// <summary>
    /// Cells entered while _onHoverType is BigCube. The edit method applies the same add, replace
    /// and remove rules as for _Dic and stores the same cell objects here. ClearDatasByType and the
    /// shifting overload leave this dictionary unchanged.
    /// </summary>
    public Dictionary<CommonEnum.DirectionType, List<GMToolsData>> _CubeDic = new Dictionary<CommonEnum.DirectionType, List<GMToolsData>>();
    /// <summary>
    /// Saved templates as loaded by Init. GetDatasByInput searches them, and Init takes the last
    /// one as _FirstData.
    /// </summary>
    public List<GMToolsSaveDataDic> _Datas = new List<GMToolsSaveDataDic>();
    /// <summary>
    /// When BigCube, each new cell gets the side's current index as its num, and GetIndex returns
    /// the stored index without recomputing it. Any other value makes GetIndex recompute the index
    /// first.
    /// </summary>
    public CommonEnum.onHoverType _onHoverType = CommonEnum.onHoverType.None;

    /// <summary>
    /// 存储ID 修改编辑器上 用
    /// </summary>
    public int _ColorId = 0;

    /// <summary>
    /// 随机模板没开始 没变化的值 1=LeftIndex=编号起始位
    /// </summary>
    public int _LeftIndex = 0;
    /// <summary>
    /// Right-side counterpart of _LeftIndex. OnCalculationMaxIndex sets each to the lowest positive
    /// number not yet used on its side, and ClearDatasByType sets it to 0. InitData and
    /// FuZhiDatasByType assign it directly.
    /// </summary>
    public int _RightIndex = 0;
    /// <summary>
    /// 工具打开的标记
    /// </summary>
    public bool _IsGMTools = false;

    /// <summary>
    /// 模板的初始数组
    /// </summary>
    public GMToolsSaveDataDic _FirstData = null;

    /// <summary>
    /// 清空 某一侧的 配置
    /// </summary>
    /// <param name="type"></param>
    public void ClearDatasByType(CommonEnum.DirectionType type)
    {
        // Removing the whole side means GetDatas then returns a fresh empty list, and UpdateBiLi
        // reports 0.
        if (_Dic.ContainsKey(type))
        {
            _Dic.Remove(type);
        }

        // Any type other than Left is handled as Right, as in the other Left/else branches of this
        // class.
        if (type == CommonEnum.DirectionType.Left)
        {
            // The index goes to 0 here, while OnCalculationMaxIndex gives an empty side 1.
            _LeftIndex = 0;
        }
        else
        {
            _RightIndex = 0;
        }

        UpdateBiLi(type);
    }

    /// <summary>
    /// 复制模板 一侧到 另一侧
    /// </summary>
    /// <param name="type"></param>
    public void FuZhiDatasByType(CommonEnum.DirectionType type)
    {
        // type names the side that receives the copy. Left copies Right into Left, and any other
        // value copies Left into Right.
        List<GMToolsData> tempData = null;

        if (type == CommonEnum.DirectionType.Left)
        {
            // The new list holds the same cell objects as the source. Adding or removing cells
            // later affects one side only, but a change to a cell's fields, such as the num
            // written by GetDatasUsedChang, shows on both sides.
            tempData = new List<GMToolsData>(GetDatas(CommonEnum.DirectionType.Right));

            if (_Dic.ContainsKey(CommonEnum.DirectionType.Left))
            {
                _Dic[CommonEnum.DirectionType.Left] = tempData;
            }
            else
            {
                _Dic.Add(CommonEnum.DirectionType.Left, tempData);
            }

            // Numbering on the target side continues from where the source side stood.
            _LeftIndex = _RightIndex;
        }
        else
        {
            tempData = new List<GMToolsData>(GetDatas(CommonEnum.DirectionType.Left));

            if (_Dic.ContainsKey(CommonEnum.DirectionType.Right))
            {
                _Dic[CommonEnum.DirectionType.Right] = tempData;
            }
            else
            {
                _Dic.Add(CommonEnum.DirectionType.Right, tempData);
            }
            _RightIndex = _LeftIndex;
        }
    }

    /// <summary>
    /// 打开工具的 初始化
    /// </summary>
    public void Init()
    {
        _IsGMTools = true;
        _FirstData = null;
        // Reloads saved templates every time the tool opens. The last entry in the list is taken
        // as the starting template, and on an empty or null list _FirstData stays null.
        _Datas = PlayerPrefsManager.GetInstance().getTemplateList();

        if (_Datas != null && _Datas.Count > 0)
        {
            _FirstData = _Datas[_Datas.Count - 1];
        }
    }

    /// <summary>
    /// 通过工具找到名字包括的 数据
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public List<GMToolsSaveDataDic> GetDatasByInput(string name)
    {
        // The result is always a list, and it is empty when name is null or empty or when nothing
        // matches.
        List<GMToolsSaveDataDic> matches = new List<GMToolsSaveDataDic>();

        if (string.IsNullOrEmpty(name))
        {
            return matches;
        }

        if (_Datas != null && _Datas.Count > 0)
        {
            for (int i = 0; i < _Datas.Count; i++)
            {
                if (_Datas[i] != null)
                {
                    // This is a case-sensitive substring test on the template name, so "ab"
                    // matches "xaby" but not "AB".
                    if (_Datas[i].template.Contains(name))
                    {
                        // The copy constructor copies each field, but the copy's list still refers
                        // to the same saved cell groups.
                        matches.Add(new GMToolsSaveDataDic(_Datas[i]));//防止创建虚拟数据
                    }
                }
            }
        }

        return matches;
    }


    /// <summary>
    /// 给编辑器初始化数据 
    /// </summary>
    /// <param name="curtype"></param>
    /// <param name="index"></param>
    /// <param name="color"></param>
    /// <param name="datas"></param>
    public void InitData(CommonEnum.DirectionType curtype, int index, int color, List<GMToolsData> datas)
    {
        // Loads one side from outside data. The color and the side index are taken as given, with
        // no recomputation. The cells go into a new list, so later changes to datas do not reach
        // _Dic. _CubeDic and the scale display are left as they are.
        _ColorId = color;
        if (curtype == CommonEnum.DirectionType.Left)
        {
            _LeftIndex = index;
        }
        else
        {
            _RightIndex = index;
        }

        List<GMToolsData> tempData = new List<GMToolsData>(datas);

        if (_Dic.ContainsKey(curtype))
        {
            _Dic[curtype] = tempData;
        }
        else
        {
            _Dic.Add(curtype, tempData);
        }
    }

    /// <summary>
    /// 计算的时候 一侧磁砖 要用的内容
    /// </summary>
    /// <param name="type"></param>
    /// <param name="isshowlog"></param>
    public List<GMToolsDataJiSuan> GetDatasUsedChang(CommonEnum.DirectionType type, bool isshowlog = false)
    {
        //key 指的是每种类型 列表是从左到右从小到大
        Dictionary<int, List<GMToolsData>> cellsByNumber = new Dictionary<int, List<GMToolsData>>();
        // result gets the block entries first, then the entries built per cell.
        List<GMToolsDataJiSuan> result = new List<GMToolsDataJiSuan>();
        Dictionary<int, List<GMToolsData>> blockCandidates = new Dictionary<int, List<GMToolsData>>();

        //从工具读取数据
        List<GMToolsData> cells = GetDatas(type);
        //log与生成
        if (cells != null && cells.Count > 0)
        {
            for (int i = 0; i < cells.Count; i++)
            {
                if (cells[i] != null)
                {
                    // A cell that lists several numbers is filed under each of them, so one cell
                    // can take part in more than one block.
                    List<int> numbers = cells[i].GetList();
                    //原有的磁砖 分类需要重新整理
                    for (int j = 0; j < numbers.Count; j++)
                    {
                        int number = numbers[j];
                        if (cellsByNumber.ContainsKey(number))
                        {
                            cellsByNumber[number].Add(cells[i]);
                        }
                        else
                        {
                            List<GMToolsData> addValues = new List<GMToolsData>();
                            addValues.Add(cells[i]);

                            cellsByNumber.Add(number, addValues);
                        }


                        // This builds the same grouping as cellsByNumber. cellsByNumber is used only
                        // for the log, and this copy feeds the block search.
                        if (!blockCandidates.ContainsKey(numbers[j]))
                        {
                            blockCandidates[numbers[j]] = new List<GMToolsData>();
                        }
                        blockCandidates[numbers[j]].Add(cells[i]);
                    }

                }
            }
        }

        //优化1：记录已经成功的大砖块index值
        List<int> blockNumbers = new List<int>();
        // Each number held by two or more cells is tried as a rectangular block. A number held by
        // one cell alone never becomes a block.
        foreach (var item in blockCandidates)
        {
            var sameNumberCells = item.Value;

            if (sameNumberCells == null || sameNumberCells.Count == 0)
            {
                continue;
            }
            if (sameNumberCells.Count > 1)
            {
                Vector3 vec;
                GMToolsData leftDownItem;
                // On success, leftDownItem is a cell from the side's stored list, so setting num
                // below changes the cell kept in _Dic as well as the entry added to result.
                if (OnCalculationCube(sameNumberCells, out vec, out leftDownItem))
                {
                    if (leftDownItem != null)
                    {
                        int index = item.Key;
                        leftDownItem.num = index;
                        // The block entry carries the corner cell with its full input and the
                        // block size in vec. Example: number 3 on cells at rows 2 to 3 and columns
                        // 5 to 6 gives one entry at row 2, column 6, with num 3 and vec (2, 2, 0).
                        GMToolsDataJiSuan block = new GMToolsDataJiSuan(leftDownItem, vec);
                        result.Add(block);

                        // Only numbers whose block check succeeded are recorded. When the check
                        // fails, the cells keep that number in the pass below.
                        blockNumbers.Add(index);
                    }
                }
            }
        }

        //优化2: 记录不是大砖块index值
        if (cells != null && cells.Count > 0)
        {
            // This pass strips block numbers from every cell's input. Example: if cell A holds "3"
            // and cell B holds "3,5" and they form block 3, the result gets the block entry plus a
            // new cell at B's place with input "5". A adds nothing, because no numbers are left in
            // it.
            for (int i = 0; i < cells.Count; i++)
            {
                if (cells[i] != null)
                {
                    // Two separate parses of the input: leftover is edited while numbers is iterated,
                    // so removing items does not break the loop.
                    List<int> leftover = cells[i].GetList();
                    List<int> numbers = cells[i].GetList();

                    bool isremove = false;
                    for (int j = 0; j < numbers.Count; j++)
                    {
                        // Remove drops one occurrence per call, but it runs once for each
                        // occurrence in numbers, so a number listed twice is removed both times.
                        if (blockNumbers.Contains(numbers[j]))
                        {
                            //三合一不包含的 再导出 3223
                            leftover.Remove(numbers[j]);
                            isremove = true;
                        }
                    }
                    if (isremove)
                    {
                        if (leftover.Count > 0)
                        {
                            string leftoverStr = "";
                            for (int j = 0; j < leftover.Count; j++)
                            {
                                leftoverStr += leftover[j].ToString();
                                if (j < leftover.Count - 1)
                                {
                                    leftoverStr += ",";
                                }
                            }

                            // Each leftover cell is a new object with num 0, so the stored cell
                            // keeps its full input. IsCheckDatas treats entries with num 0 as
                            // places where missing numbers can be appended.
                            GMToolsDataJiSuan leftoverCell = new GMToolsDataJiSuan(new GMToolsData(cells[i].row, cells[i].column, leftoverStr, cells[i].colorId, 0), Vector3.zero);
                            result.Add(leftoverCell);
                        }
                    }
                    else
                    {
                        //都不重合
                        GMToolsDataJiSuan unchanged = new GMToolsDataJiSuan(cells[i], Vector3.zero);
                        // The stored cell itself goes into the result and keeps whatever num it
                        // already had.
                        result.Add(unchanged);
                    }
                }
            }
        }


        //log第二部分 临时 log 判断两侧个数差不多
        //提示 那边数量大 另一边需要补充的 切割 内容
        if (isshowlog)
        {
            if (cellsByNumber == null)
            {
                cellsByNumber = new Dictionary<int, List<GMToolsData>>();
            }

            // The log line reports only the count of distinct numbers on this side.
            string showlog = cellsByNumber.Keys.Count.ToString();
            string showlog2 = "";
            int shownCount = 0;
            foreach (int item in cellsByNumber.Keys)
            {
                List<GMToolsData> temp = cellsByNumber[item];
                if (temp != null && temp.Count > 0)
                {
                    if (shownCount == 0)
                    {
                        showlog2 = string.Format("{0},{1}个", item, temp.Count);
                    }
                    else
                    {
                        showlog2 = string.Format("{2};{0},{1}个", item, temp.Count, showlog2);
                    }
                    shownCount++;
                }
            }

            if (string.IsNullOrEmpty(showlog2))
            {
                showlog2 = "NULL";
            }

            if (type == CommonEnum.DirectionType.Left)
            {
                Debug.LogError(string.Format("左侧（{0})", showlog));
            }
            else
            {
                Debug.LogError(string.Format("右侧（{0}）", showlog));
            }
        }

        return result;
    }

    /// <summary>
    /// This method never returns null. For a side that exists, it returns the stored list itself.
    /// For a missing side or a null entry, it returns a new empty list that is not put into _Dic,
    /// so items added to it are not kept.
    /// </summary>
    public List<GMToolsData> GetDatas(CommonEnum.DirectionType type)
    {
        List<GMToolsData> datas = null;

        if (_Dic.ContainsKey(type))
        {
            datas = _Dic[type];
        }
        if (datas == null)
        {
            datas = new List<GMToolsData>();
        }

        return datas;
    }

    /// <summary>
    /// 通过行列找到 一个数值
    /// </summary>
    /// <param name="type"></param>
    /// <param name="row"></param>
    /// <param name="column"></param>
    /// <returns></returns>
    public GMToolsData GetOneData(CommonEnum.DirectionType type, int row, int column)
    {
        // A linear search that returns the first non-null cell at that row and column, or null
        // when no cell is there.
        List<GMToolsData> datas = GetDatas(type);
        if (datas != null && datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                GMToolsData cell = datas[i];
                if (cell != null)
                {
                    if (cell.column == column && cell.row == row)
                    {
                        return cell;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 检查两边数据是否相等 
    /// </summary>
    /// <param name="left"></param>
    /// <param name="right"></param>
    /// <returns></returns>
    public bool IsCheckDatas(List<GMToolsDataJiSuan> left, List<GMToolsDataJiSuan> right, out List<GMToolsDataJiSuan> newleft, out List<GMToolsDataJiSuan> newright)
    {
        // The out lists are the same objects as the inputs, and any numbers appended below are
        // written into their entries' _data in place.
        newleft = left;
        newright = right;
        Dictionary<CommonEnum.DirectionType, List<GMToolsDataJiSuan>> sides = new Dictionary<CommonEnum.DirectionType, List<GMToolsDataJiSuan>>();
        sides.Add(CommonEnum.DirectionType.Left, left);
        sides.Add(CommonEnum.DirectionType.Right, right);

        // The dictionaries are sorted, so the missing-number strings built below come out in
        // ascending order. Each value maps to itself, and only the keys are read.
        SortedDictionary<int, int> leftNumbers = new SortedDictionary<int, int>();
        SortedDictionary<int, int> rightNumbers = new SortedDictionary<int, int>();

        int leftmax = 0, rightmax = 0;
        foreach (CommonEnum.DirectionType side in sides.Keys)
        {
            List<GMToolsDataJiSuan> sideList = sides[side];
            if (sideList != null && sideList.Count > 0)
            {
                for (int i = 0; i < sideList.Count; i++)
                {
                    if (sideList[i] != null && sideList[i]._data != null)
                    {
                        List<int> numbers = sideList[i]._data.GetList();
                        if (numbers != null && numbers.Count > 0)
                        {
                            for (int j = 0; j < numbers.Count; j++)
                            {
                                int value = numbers[j];
                                if (side == CommonEnum.DirectionType.Left)
                                {
                                    if (value > leftmax)
                                    {
                                        leftmax = value;
                                    }
                                    if (leftNumbers.ContainsKey(value))
                                    {
                                        leftNumbers[value] = value;
                                    }
                                    else
                                    {
                                        leftNumbers.Add(value, value);
                                    }
                                }
                                else
                                {
                                    if (value > rightmax)
                                    {
                                        rightmax = value;
                                    }

                                    if (rightNumbers.ContainsKey(value))
                                    {
                                        rightNumbers[value] = value;
                                    }
                                    else
                                    {
                                        rightNumbers.Add(value, value);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        int leftCount = leftNumbers.Count;
        int rightCount = rightNumbers.Count;
        // Neither side has any numbers to compare, so the check fails before any patching is done.
        if (leftCount == 0 && rightCount == 0)
        {
            Debug.LogError(string.Format("您暂未填写数据，请添加后再生成！"));
            return false;
        }

        // A mismatch in counts is only logged. The missing-number passes below decide the result.
        if (leftCount != rightCount)
        {
            Debug.LogError(string.Format("两边编号数量不一致! 左：{0},右：{1} -- 需要强制添加数据！", leftCount, rightCount));
        }

        //过滤map
        string rightstr = "";
        List<int> rightMissing = new List<int>();
        int missingCount = 0;
        // rightMissing collects the numbers that are on the left but not on the right, and
        // rightstr joins them with commas. Example: left {1,2,3} and right {1,2} give "3".
        foreach (int item in leftNumbers.Keys)
        {
            if (!rightNumbers.ContainsKey(item))
            {
                rightMissing.Add(item);
                if (missingCount == 0)
                {
                    rightstr = string.Format("{0}", item);
                }
                else
                {
                    rightstr = string.Format("{0},{1}", rightstr, item);
                }
                missingCount++;
            }
        }

        string leftstr = "";
        missingCount = 0;
        List<int> leftMissing = new List<int>();
        // Mirror of the pass above: it collects the numbers on the right that the left lacks.
        foreach (int item in rightNumbers.Keys)
        {
            if (!leftNumbers.ContainsKey(item))
            {
                leftMissing.Add(item);
                if (missingCount == 0)
                {
                    leftstr = string.Format("{0}", item);
                }
                else
                {
                    leftstr = string.Format("{0},{1}", leftstr, item);
                }
                missingCount++;
            }
        }

        bool leftComplete = true;
        bool rightComplete = true;

        if (leftMissing != null && leftMissing.Count > 0)
        {
            Debug.LogError(string.Format("左边缺少：{0} ", leftstr));
            leftComplete = false;
            //额外寻找 隐藏的 补齐数据
            for (int i = 0; i < left.Count; i++)
            {
                // The first entry with num 0 gets all the missing numbers appended to its input,
                // so "4" becomes "4,3". If the side has no such entry, it stays incomplete.
                if (left[i] != null && left[i]._data != null && left[i]._data.num == 0)
                {
                    // If this entry wraps a cell that GetDatasUsedChang passed through unchanged,
                    // that cell is the one stored in _Dic, so the editor data changes as well.
                    left[i]._data.input = string.Format("{0},{1}", left[i]._data.input, leftstr);
                    Debug.LogError(string.Format("额外补齐:{0}", leftstr));
                    leftComplete = true;
                    break;
                }
            }
        }
        if (rightMissing != null && rightMissing.Count > 0)
        {
            rightComplete = false;
            Debug.LogError(string.Format("右边缺少：{0}", rightstr));

            for (int i = 0; i < right.Count; i++)
            {
                if (right[i] != null && right[i]._data != null && right[i]._data.num == 0)
                {
                    right[i]._data.input = string.Format("{0},{1}", right[i]._data.input, rightstr);
                    Debug.LogError(string.Format("额外补齐:{0}", rightstr));
                    rightComplete = true;
                    break;
                }
            }
        }

        newleft = left;
        newright = right;

        // The result is true only when each side either missed no numbers or received the missing
        // ones. A side's list may have been patched even when the result is false.
        if (!rightComplete || !leftComplete)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 修改工具的内容 一侧添加 删除 行 或者列
    /// </summary>
    /// <param name="type"></param>
    /// <param name="changedHeight"></param>
    public void OnChangedGMToolsDatas(CommonEnum.DirectionType type, int changedHeight, int width = 0)
    {
        //遍历所有数据 然后修改行列偏移
        if (_Dic.ContainsKey(type))
        {
            List<GMToolsData> cells = _Dic[type];
            if (cells != null && cells.Count > 0)
            {
                for (int i = 0; i < cells.Count; i++)
                {
                    if (cells[i] != null)
                    {
                        // changedHeight shifts the column and width shifts the row, so
                        // changedHeight 2 with width 0 moves a cell at row 4, column 1 to row 4,
                        // column 3. Each cell is replaced by a new object, so references held
                        // elsewhere, including in _CubeDic, keep the old position. Null entries
                        // stay as they are.
                        GMToolsData moved = new GMToolsData(cells[i].row + width, cells[i].column + changedHeight, cells[i].input, cells[i].colorId, cells[i].num);
                        _Dic[type][i] = moved;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 修改编辑器的内容 input为0 空表示删除的时候 删除这个 格子内容
    /// </summary>
    /// <param name="type"></param>
    /// <param name="row"></param>
    /// <param name="column"></param>
    /// <param name="input"></param>
    public void OnChangedGMToolsDatas(CommonEnum.DirectionType type, int row, int column, string input, int color)
    {
        // In BigCube mode each new cell gets the side's current index, which GetIndex returns
        // without recomputing it. Consecutive entries therefore share one number until a deletion
        // recomputes the index.
        int num = 0;
        if (_onHoverType == CommonEnum.onHoverType.BigCube)
        {
            num = GetIndex(type);
        }

        GMToolsData cell = new GMToolsData(row, column, input, color, num);

        //Cube整合用的
        if (_onHoverType == CommonEnum.onHoverType.BigCube)
        {
            // Only the first cell found at the given row and column is replaced, or removed when
            // input is empty. A new position is added only when input is not empty.
            if (_CubeDic.ContainsKey(type))
            {
                bool hasOne = false;
                var cubeCells = _CubeDic[type];
                if (cubeCells != null && cubeCells.Count > 0)
                {
                    for (int i = 0; i < cubeCells.Count; i++)
                    {
                        GMToolsData oneData = cubeCells[i];
                        if (oneData != null)
                        {
                            if (oneData.row == row && oneData.column == column)
                            {
                                hasOne = true;
                                if (string.IsNullOrEmpty(input))
                                {
                                    _CubeDic[type].RemoveAt(i);
                                    break;
                                }
                                else
                                {
                                    _CubeDic[type][i] = cell;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (!hasOne)
                {
                    if (!string.IsNullOrEmpty(input))
                    {
                        if (cubeCells == null)
                        {
                            cubeCells = new List<GMToolsData>();
                        }
                        cubeCells.Add(cell);
                        _CubeDic[type] = cubeCells;
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(input))
                {
                    List<GMToolsData> newList = new List<GMToolsData>();
                    newList.Add(cell);
                    _CubeDic.Add(type, newList);
                }
            }
        }

        if (_Dic.ContainsKey(type))
        {
            // hasOne tells apart a position that already has a cell, which is replaced or deleted,
            // from a new position, which is added.
            bool hasOne = false;
            var sideCells = _Dic[type];
            if (sideCells != null && sideCells.Count > 0)
            {
                for (int i = 0; i < sideCells.Count; i++)
                {
                    GMToolsData oneData = sideCells[i];
                    if (oneData != null)
                    {
                        if (oneData.row == row && oneData.column == column)
                        {
                            hasOne = true;

                            if (string.IsNullOrEmpty(input))
                            {
                                _Dic[type].RemoveAt(i);
                                break;
                            }
                            else
                            {
                                _Dic[type][i] = cell;
                                break;
                            }
                        }
                    }
                }
            }
            if (!hasOne)
            {
                if (!string.IsNullOrEmpty(input))
                {
                    // A side whose stored list is null gets a new list only through this add path.
                    if (sideCells == null)
                    {
                        sideCells = new List<GMToolsData>();
                    }
                    sideCells.Add(cell);
                    _Dic[type] = sideCells;
                }
            }
        }
        else
        {
            // Deleting a cell on a side that has no entry in _Dic does nothing.
            if (!string.IsNullOrEmpty(input))
            {
                List<GMToolsData> newList = new List<GMToolsData>();
                newList.Add(cell);
                _Dic.Add(type, newList);
            }
        }

        // The next index is recomputed only after a deletion, because removing a number can open a
        // gap below the current index. The scale is refreshed after every edit.
        if (string.IsNullOrEmpty(input))
        {
            OnCalculationMaxIndex(type);
        }
        UpdateBiLi(type);
    }

    /// <summary>
    /// 计算是否是 大块 及大小
    /// </summary>
    /// <param name="list"></param>
    /// <param name="vec"></param>
    /// <param name="leftDownItem"> 这个Cube 的起始坐标</param>
    public bool OnCalculationCube(List<GMToolsData> list, out Vector3 vec, out GMToolsData leftDownItem)
    {
        // vec starts at zero so that it holds a value on the empty-list exit.
        vec = Vector3.zero;

        if (list == null || list.Count == 0)
        {
            leftDownItem = null;
            return false;
        }
        int maxColumn = 0, maxRow = 0;
        int minRow = 9999, minColumn = 9999;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                // The bounds of the cells' rows and columns.
                if (maxColumn < list[i].column)
                {
                    maxColumn = list[i].column;
                }
                if (maxRow < list[i].row)
                {
                    maxRow = list[i].row;
                }

                if (minRow > list[i].row)
                {
                    minRow = list[i].row;
                }
                if (minColumn > list[i].column)
                {
                    minColumn = list[i].column;
                }
            }
        }
        // The reference corner is the lowest row together with the highest column, and the list
        // passes only if a cell sits exactly there. No other positions are checked. Example: cells
        // at (row 2, column 5), (2, 6) and (3, 5) give the corner (2, 6), which exists, so the
        // check passes.
        int targetOriginX = maxColumn;
        int targetOriginZ = minRow;


        bool hasOrigin = false;
        int SizeX = 0;
        int SizeZ = 0;
        string lastInput = "";
        GMToolsData originCell = null;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                // lastInput keeps the input of the last non-null cell and is used only in the log
                // line.
                lastInput = list[i].input;

                if (list[i].row == targetOriginZ && list[i].column == targetOriginX)
                {
                    hasOrigin = true;

                    originCell = list[i];
                }
            }
        }

        // SizeX counts rows and SizeZ counts columns, both inclusive, so rows 2 to 3 and columns 5
        // to 6 give (2, 2).
        SizeX = maxRow - minRow + 1;
        SizeZ = maxColumn - minColumn + 1;

        string str1 = string.Format("原点 x: {0}  y: {1}", targetOriginZ, targetOriginX);
        string str2 = string.Format(" 数量 x: {0}  y: {1}", SizeX, SizeZ);
        Debug.Log(string.Format("{0} {1}   {2}", lastInput, str1, str2));

        // vec is set before the corner check, so callers get the size even when the method returns
        // false.
        vec = new Vector3(SizeX, SizeZ, 0);

        if (!hasOrigin)
        {
            Debug.LogError("亲，错了，不是矩形啊！！！！！！！ 因为没有 " + str1);
            leftDownItem = null;
            return false;
        }

        leftDownItem = originCell;
        return true;
    }


    /// <summary>
    /// 更新比例尺
    /// </summary>
    /// <param name="type"></param>
    public void UpdateBiLi(CommonEnum.DirectionType type)
    {
        // A missing side reports 0. Otherwise the value is the highest row among the non-null
        // cells, which is also 0 for an empty list.
        if (!_Dic.ContainsKey(type))
        {
            UIGMTools.SetBiLi(type, 0);
            return;
        }

        var cells = _Dic[type];
        int maxRow = 0;
        if (cells != null && cells.Count > 0)
        {
            for (int i = 0; i < cells.Count; i++)
            {
                GMToolsData cell = cells[i];
                if (cell != null)
                {
                    if (cell.row > maxRow)
                    {
                        maxRow = cell.row;
                    }
                }
            }
        }
        UIGMTools.SetBiLi(type, maxRow);
    }

    //每次添加修改数据时 都会判断这侧是否数据总数+1
    public void OnCalculationMaxIndex(CommonEnum.DirectionType type)
    {
        // Every path starts the side at 1, and that value stays when the side holds no numbers.
        if (!_Dic.ContainsKey(type))
        {
            if (type == CommonEnum.DirectionType.Left)
            {
                _LeftIndex = 1;
            }
            else
            {
                _RightIndex = 1;
            }
            return;
        }

        if (type == CommonEnum.DirectionType.Left)
        {
            _LeftIndex = 1;
        }
        else
        {
            _RightIndex = 1;
        }

        var cells = _Dic[type];
        List<int> numbers = new List<int>();

        if (cells != null && cells.Count > 0)
        {
            for (int i = 0; i < cells.Count; i++)
            {
                GMToolsData cell = cells[i];
                if (cell != null)
                {
                    List<int> cellNumbers = cell.GetList();
                    if (cellNumbers != null && cellNumbers.Count > 0)
                    {
                        numbers.AddRange(cellNumbers);
                    }
                }
            }
        }

        // After sorting, the scan counts up from 1 and stops at the first gap, skipping repeated
        // values and values below the current count. Example: 1,1,2,4 gives 3; 2,3 gives 1 because
        // 1 is missing; 1,2,3 gives 4.
        if (numbers != null && numbers.Count > 0)
        {
            //排序
            numbers.Sort(delegate (int a, int b)
            {
                if (a > b)
                {
                    return 1;
                }
                else if (a == b)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            });
            int nextIndex = 1;
            int next = 1;
            for (int i = 0; i < numbers.Count; i++)
            {
                if (numbers[i] == next)
                {
                    nextIndex = next;
                    next += 1;
                }
                else
                {
                    if (numbers[i] < next)
                    { }
                    else
                    {
                        break;
                    }
                }
            }

            // The side's index becomes next, the lowest positive number not used on that side.
            nextIndex = next;
            if (type == CommonEnum.DirectionType.Left)
            {
                _LeftIndex = nextIndex;
            }
            else
            {
                _RightIndex = nextIndex;
            }
        }
    }

    /// <summary>
    /// 获取要 用的编号
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetIndex(CommonEnum.DirectionType type)
    {
        // In BigCube mode the stored index is returned unchanged, so all cells entered for one
        // block share a number. In any other mode the index is first recomputed from the side's
        // cells.
        if (_onHoverType == CommonEnum.onHoverType.BigCube)
        {
            if (type == CommonEnum.DirectionType.Left)
            {
                return _LeftIndex;
            }
            else
            {
                return _RightIndex;
            }
        }
        else
        {
            if (type == CommonEnum.DirectionType.Left)
            {
                OnCalculationMaxIndex(CommonEnum.DirectionType.Left);
                return _LeftIndex;
            }
            else
            {
                OnCalculationMaxIndex(CommonEnum.DirectionType.Right);
                return _RightIndex;
            }
        }
    }

    /// <summary>
    /// The instance is created on the first GetInstance call and kept for the rest of the run, so
    /// cells and indexes persist between tool openings. Init resets only the open flag, the
    /// templates and _FirstData.
    /// </summary>
    private static UIGMToolsManager m_Manager;
    public static UIGMToolsManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new UIGMToolsManager();
        }
        return m_Manager;
    }
}

/// <summary>
/// Pairs an input string with a list of cells that carry only a row, a column and an input, with no
/// color or index.
/// </summary>
public class GMToolsCubeDatas
{
    public string input;
    public List<GMToolsCubeData> list;
    public GMToolsCubeDatas()
    {
    }

    public GMToolsCubeDatas(string inputS, List<GMToolsCubeData> cubeList)
    {
        input = inputS;
        list = cubeList;
    }
}

public class GMToolsCubeData
{
    public int row;
    public int column;
    public string input;
    public GMToolsCubeData()
    {
    }
    public GMToolsCubeData(int rowI, int columnI, string inputS)
    {
        row = rowI;
        column = columnI;
        input = inputS;
    }
}

/// <summary>
/// Result entry of GetDatasUsedChang: a cell together with its block size, which is (rows, columns,
/// 0) for a block corner and zero for a single cell.
/// </summary>
public class GMToolsDataJiSuan
{
    public GMToolsData _data;
    public Vector3 _vec = Vector3.zero;
    public GMToolsDataJiSuan() { }
    public GMToolsDataJiSuan(GMToolsData data, Vector3 v)
    {
        _data = data;
        _vec = v;
    }
}

public class GMToolsData
{
    public int row;
    public int column;
    /// <summary>
    /// Comma-separated numbers, so one cell can hold several.
    /// </summary>
    public string input;
    /// <summary>
    /// The block index: the side's index in BigCube mode, the block number after a successful block
    /// check, and 0 for leftover cells and otherwise.
    /// </summary>
    public int num;
    public int colorId;

    public GMToolsData()
    {
    }

    public GMToolsData(int rowI, int columnI, string inputS, int colorI, int cubeindex)
    {
        row = rowI;
        column = columnI;
        input = inputS;
        colorId = colorI;
        num = cubeindex;
    }

    /// <summary>
    /// The whole input is parsed as one integer. A list such as "3,5" does not parse and gives 0,
    /// as does a null or empty input.
    /// </summary>
    public int GetNum()
    {
        int temp = 0;
        int.TryParse(input, out temp);

        return temp;
    }
    public List<int> GetList()
    {
        // Splits input on commas through ClientTools.GetIntListByString.
        return ClientTools.GetIntListByString(input, ',');
    }
}

/// <summary>
/// One saved group of cells with an integer type tag.
/// </summary>
public class GMToolsSaveData
{
    public int type;
    public List<GMToolsData> datas;
    public GMToolsSaveData()
    {
    }

    public GMToolsSaveData(int t, List<GMToolsData> list)
    {
        type = t;
        datas = list;
    }
}


/// <summary>
/// A saved template holding a name, cell groups, side indexes and sizes.
/// </summary>
public class GMToolsSaveDataDic
{
    public string template;
    public string suoshuname;
    public int consttime;
    public string bili;
    public int colorId;

    public int leftWidth;
    public int Height;
    public int rightWidth;

    public int leftIndex;
    public int rightIndex;

    public List<GMToolsSaveData> list;
    public GMToolsSaveDataDic()
    {
    }

    public GMToolsSaveDataDic(GMToolsSaveDataDic data)
    {
        this.template = data.template;
        this.suoshuname = data.suoshuname;
        this.consttime = data.consttime;
        this.bili = data.bili;
        this.colorId = data.colorId;

        this.leftWidth = data.leftWidth;
        this.Height = data.Height;
        this.rightWidth = data.rightWidth;

        this.leftIndex = data.leftIndex;
        this.rightIndex = data.rightIndex;

        // list is assigned, not copied, so a copy and its source refer to the same saved cell
        // groups.
        this.list = data.list;
    }

    /// <summary>
    /// The argument order differs from the field order: left and right are the indexes, and leftw,
    /// rightw and heighth fill leftWidth, rightWidth and Height.
    /// </summary>
    public GMToolsSaveDataDic(string template, List<GMToolsSaveData> datas, int left, int right, string namestr, int timei, string bilistr,
        int colori, int leftw, int rightw, int heighth)
    {
        this.template = template;
        this.list = datas;
        this.leftIndex = left;
        this.rightIndex = right;

        this.suoshuname = namestr;
        this.consttime = timei;
        this.bili = bilistr;

        this.colorId = colori;
        this.leftWidth = leftw;
        this.Height = heighth;
        this.rightWidth = rightw;
    }

}
