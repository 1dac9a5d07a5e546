using CECommon.Structures.Rules;
using System;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.Diagrams.Extensions.ViewModels;

namespace SolveRia
{
    /// <summary>
    /// This class is based on an algorithm that automatically decides an order of rules, based on
    /// relations between rules.
    /// 
    /// Depending on the rule it decides which next rule should be applied. To bring the rules in a
    /// readable way in the right order the positions of the rules are determined in seperate steps.
    ///
    /// Step1: The relations are collected in a tree structure, where every rule is a parent.
    ///        The iteration from one rule to the next works with a stack.
    /// Step2: This Method gives every rule a position based on the information the previous 
    ///        step collected.
    /// Step3: Does a little bit of math: the different steps are a little bit too small to bring
    ///        the rules into a readable dimension. Multiplying by a value.
    /// </summary>
    public class FlowControl
    {
        #region Properties

        /// <summary>
        /// One entry per visited rule, in visit order. Step2 lays rules out in this order, so a
        /// rule is placed only after the rules visited before it.
        /// </summary>
        private List<FlowControlObject> SortedFlow = new List<FlowControlObject>();
        #endregion
        #region Variables

        /// <summary>
        /// For each grid column index, the lowest row used so far. Step2 fills it with 49 entries
        /// (indices 0 to 48), so columns must stay below 49.
        /// </summary>
        private List<int> ListMaxX;

        private SerializableGraphSourceBase<NodeViewModelBase, WorkflowLink> GraphSource
        {
            get; 
            set;
        }
        #endregion

        /// <summary>
        /// Both graph source kinds are stored as the same base type, so the layout code is shared.
        /// </summary>
        public FlowControl(RulesflowGraphSource graphSources)
        {
            this.GraphSource = graphSources;
        }

        public FlowControl(WorkflowGraphSource graphSources)
        {
            GraphSource = graphSources;
        }

        public bool DetermineControlPositions()
        {
            return DetermineFlowOfControls();
        }
        #region Methods
        /// <summary>
        /// The order is required: Step2 reads SortedFlow built by Step1, and Step3 scales the grid
        /// units that Step2 assigned. In the shown code each step always returns true.
        /// </summary>
        private bool DetermineFlowOfControls()
        {
            bool result = true;
            result = Step1();

            if (result == true)
            {
                result = Step2();
            }
            if (result == true)
            {
                result = Step3();
            }

            return result;
        }

        /// <summary>
        /// Depth-first walk from the start node. A condition follows endpoint 0 straight away and
        /// pushes endpoint 1 for later. Completion, ignore and process nodes end the current
        /// branch. Rules that cannot be reached this way are picked up afterwards by scanning
        /// Items.
        /// </summary>
        private bool Step1()
        {
            bool result = true;
            Stack<Guid> pStack = new Stack<Guid>();
            Stack<Guid> cStack = new Stack<Guid>();
            RuleNodeBase caller = null;
            bool StepFlag;

            // Every position is reset to (0,0), which Step2 treats as "not placed yet". With
            // several start nodes the last one in Items wins. With none, caller stays null, the
            // walk never runs and every rule ends at the origin.
            foreach (RuleNodeBase node in ((GraphSource)).Items)
            {
                if (node is RuleStartNode) {
                    caller = node;
                }
                node.Position = new Point(0, 0);
            }
            //after initializing, set the starting rule 
            while (caller != null) {
                // Neuen Eintrag im Array suchen

                FlowControlObject tmpObj = new FlowControlObject(caller.Id);
                //check if an object with the same GUID already existist
                bool existFlag = false;
                // A rule that is already listed ends the branch. This also stops a cycle of rules
                // from looping forever.
                foreach (FlowControlObject obj in SortedFlow) {
                    if (obj.CurrentGuid == tmpObj.CurrentGuid) {
                        existFlag = true;
                        break;
                    }
                }
                //when object doesnt exist, handle and add it to the processed objects
                if (existFlag == false) {
                    //
                    // Handle attributes
                    //
                    if (caller is RuleConditionNode) {
                        SortedFlow.Add(tmpObj);
                        RuleConditionNode conditionNode = (RuleConditionNode)caller;

                        // Endpoint 0 is the YES branch and endpoint 1 the NO branch, as Step2
                        // relies on. A condition without endpoints leaves caller unchanged; the
                        // next pass finds it already listed and ends the branch.
                        if (((RuleConditionNode)caller).Activity.EndPoints.Count > 0)
                        {
                            //
                            // Add children attribute
                            //
                            tmpObj.Children.Add(((RuleConditionNode)caller).Activity.EndPoints[0].TargetId);

                            tmpObj.Children.Add(((RuleConditionNode)caller).Activity.EndPoints[1].TargetId);
                            //
                            // Find the next rule
                            //
                            caller = GetControl(((RuleConditionNode)caller).Activity.EndPoints[0].TargetId);
                            // The NO branch is deferred until the whole YES branch has been
                            // walked.
                            pStack.Push(conditionNode.Activity.EndPoints[1].TargetId);
                        }
                    } else if(caller is RuleCompletionNode) {
                        SortedFlow.Add(tmpObj);
                        caller = null;
                    } else if(caller is RuleIgnoreNode) {
                        SortedFlow.Add(tmpObj);
                        caller = null;
                    } else if(caller is RuleProcessNode) {
                        SortedFlow.Add(tmpObj);
                        caller = null;
                    } else if(caller is RuleStartNode) {
                        SortedFlow.Add(tmpObj);

                        // A start node without endpoints leaves caller unchanged, and the next
                        // pass ends the branch the same way.
                        if (((RuleStartNode)caller).Activity.EndPoints.Count > 0) {
                            tmpObj.Children.Add(((RuleStartNode)caller).Activity.EndPoints[0].TargetId);
                            caller = GetControl(((RuleStartNode)caller).Activity.EndPoints[0].TargetId);
                        }
                    }
                } else {
                    // Wenn der Eintrag existiert, dann gehe in den Stack
                    caller = null;
                }

                // When the branch ended, resume with the most recently deferred NO branch.
                // GetControl gives null for an unknown id, which falls through to the scan below.
                if (caller == null && pStack.Count > 0)
                {
                    caller = GetControl(pStack.Pop());
                }
                // The outer loop ends only once every rule in Items has an entry in SortedFlow.
                if (caller == null) {
                    //not every rule can be reached normaly. check whether theres a rule in the
                    //rulelist that wasnt' included in the workflow yet
                    foreach (var item in ((GraphSource)).Items) {
                        if (SortedFlow.Find(i => (i.CurrentGuid == ((RuleNodeBase)item).Id)) == null){
                            caller = GetControl(((RuleNodeBase)item).Id);
                            break;
                        }
                    }
                }
            }

            if (cStack.Count > 0)
            {
                foreach (Guid item in cStack)
                {
                    FlowControlObject newobj = new FlowControlObject(item);
                    SortedFlow.Add(newobj);
                }
            }

            //führe zweiten durchlauf der sortierten Regelliste aus, um die parents mit zu ermitteln.
            StepFlag = true;
            // Second pass over the list. The first entry, the start node, is skipped. Any other
            // rule without parents gets every rule whose endpoint 0 or 1 targets it, so a rule
            // reachable from several rules gets several parents.
            foreach (FlowControlObject item in SortedFlow) {
                if (StepFlag == false)
                {
                    if (item.Parents.Count == 0)
                    {//nicht allen regeln können parents gefunden werden. diesen noch einen zuweisen
                        foreach (var rule in ((GraphSource)).Items) {
                            if ((((RuleNodeBase)rule).Activity.EndPoints.Count > 0 && ((RuleNodeBase)rule).Activity.EndPoints[0].TargetId == item.CurrentGuid)
                                    || (((RuleNodeBase)rule).Activity.EndPoints.Count > 1 && ((RuleNodeBase)rule).Activity.EndPoints[1].TargetId == item.CurrentGuid)) {
                                item.Parents.Add(((RuleNodeBase)rule).Id);
                            }
                        }
                    }
                }
                else
                {
                    StepFlag = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Assigns grid positions, with columns in x and rows in y starting at 1. Step3 turns these
        /// into pixels.
        /// </summary>
        private bool Step2()
        {
            bool result = true;
            ListMaxX = new List<int>();
            for (int i = 1; i < 50; i++)
            {
                ListMaxX.Add(1);
            }

            int x = 0;
            int y = 0;
            bool FirstFlag = true;
            Point StepPoint = new Point(0, 0);

            foreach (FlowControlObject item in SortedFlow)
            {
                RuleNodeBase currentControl = GetControl(item.CurrentGuid);
                // Only rules still at (0,0) are placed. A rule that already has a position keeps
                // it.
                if (currentControl.Position == StepPoint)
                {
                    RuleNodeBase parentControl = null;
                    if (item.Parents.Count > 0)
                    {
                        // Only the first parent decides where the rule goes.
                        parentControl = GetControl(item.Parents[0]);
                    }
                    
                    if (currentControl is RuleStartNode)
                    {
                        x = 1;
                        y = 1;
                        currentControl.Position = new Point(1, 1);
                        ListMaxX[x] = 1;
                    }
                    else if (parentControl != null)
                    {
                        if (parentControl is RuleConditionNode)
                        {
                            // YES takes the same row, just the next column
                            if (((RuleConditionNode)parentControl).Activity.EndPoints[0].TargetId == currentControl.Id)
                            {
                                x = (int)parentControl.Position.X + 1;
                                y = (int)parentControl.Position.Y;
                                currentControl.Position = new Point(x, y);
                                SetCurrentMaxY(x, y);
                            }
                            else
                            {// NO takes the next row, same column
                                x = (int)parentControl.Position.X;
                                // Placed one row below the lowest row used in this column or any
                                // column to its right. GetCurrentMaxY also levels those columns to
                                // that row.
                                y = GetCurrentMaxY(x) + 1;
                                currentControl.Position = new Point(x, y);
                                SetCurrentMaxY(x, y);
                            }
                        }
                        else if (currentControl is RuleConditionNode)
                        {
                            // from one Condition to another needs an additional level, so that nothing gets in the way of the connections (arrows)
                            x = (int)parentControl.Position.X;
                            // A condition below another condition gets its own row, as the comment
                            // above explains.
                            y = GetCurrentMaxY(x) + 1;
                            currentControl.Position = new Point(x, y);
                            SetCurrentMaxY(x, y);
                        }
                        //let the other rules take the next column
                        else if (currentControl is RuleCompletionNode)
                        {
                            x = (int)parentControl.Position.X + 1;
                            y = (int)parentControl.Position.Y;
                            currentControl.Position = new Point(x, y);
                            SetCurrentMaxY(x, y);
                        }
                        else if (currentControl is RuleIgnoreNode)
                        {
                            // An ignore rule goes below its parent in the same column, like a NO
                            // branch.
                            x = (int)parentControl.Position.X;
                            y = GetCurrentMaxY(x) + 1;
                            currentControl.Position = new Point(x, y);
                            SetCurrentMaxY(x, y);
                        }
                        else if (currentControl is RuleProcessNode)
                        {
                            x = (int)parentControl.Position.X + 1;
                            y = (int)parentControl.Position.Y;
                            currentControl.Position = new Point(x, y);
                            SetCurrentMaxY(x, y);
                        }
                    }
                    else
                    {
                        // new first column for next Rule
                        if (FirstFlag)
                        {
                            x = 1;
                            y = GetCurrentMaxY(x) + 1;
                            FirstFlag = false;
                            currentControl.Position = new Point(x, y);
                        }
                        else
                        {
                            // Column but x+1
                            x = x + 1;
                            currentControl.Position = new Point(x, y);
                        }
                    }
                }
            }
            return result;
        }

        private bool Step3()
        {
            bool result = true;

            // Grid units to pixels, e.g. grid (2,3) becomes (400,525). Rules left at (0,0) stay at
            // the origin.
            int xMultiplier = 200, yMultiplier = 175;
            foreach (RuleNodeBase rule in ((GraphSource)).Items)
            {
                rule.Position = new Point(rule.Position.X * xMultiplier, rule.Position.Y * yMultiplier);
            }

            return result;
        }

        /// <summary>
        /// Returns the lowest used row over columns currently X and to the right, then stores it in
        /// all those columns. Example: columns 2, 3 and 4 hold 1, 4 and 2; for currentX 2 this
        /// returns 4 and sets all three to 4. Columns to the left are not looked at.
        /// </summary>
        private int GetCurrentMaxY(int currentX)
        {
            int maxY = 0;
            //determine the highest y-position on this x-position
            for (int i = currentX; i < ListMaxX.Count; i++)
            {
                if (ListMaxX[i] > maxY)
                {
                    maxY = ListMaxX[i];
                }
            }
            //save current y, so it can be used as a default for newly entered controls
            for (int i = currentX; i < ListMaxX.Count; i++)
            {
                ListMaxX[i] = maxY;
            }
            return maxY;
        }

        private void SetCurrentMaxY(int x, int y)
        {
            //update maxy value, if this value is higher than previous saved values
            if (ListMaxX[x] < y)
            {
                ListMaxX[x] = y;
            }
        }

        /// <summary>
        /// Linear search; the first rule with this id wins. Returns null when no rule matches.
        /// </summary>
        private RuleNodeBase GetControl(Guid guid)
        {
            foreach (RuleNodeBase rule in ((GraphSource)).Items)
            {
                if (rule.Id == guid)
                {
                    return rule;
                }
            }
            return null;
        }
        #endregion
    }
}
