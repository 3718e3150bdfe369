using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using SharedDatabase.Entities;

namespace SharedDatabase
{
    /// <summary>
    /// What a workplace needs to know of a workflow: the workflow itself, the name of its own
    /// workstep (the first of the wanted kind), the name of the workstep before it (null when its
    /// own is the first) and the names of the two parts a product of the workflow is made of.
    /// </summary>
    public class WorkflowSummary
    {
        public Process Workflow { get; private set; }

        public string WorkstepName { get; private set; }

        public string PreviousWorkstepName { get; private set; }

        public string Part1Name { get; private set; }

        public string Part2Name { get; private set; }

        /// <summary>
        /// Reads the workflow named workflowName and finds in it the first workstep whose type is
        /// workstepType (e.g. "test"). Returns null when the name is empty or no such workflow
        /// exists; a workflow without such a workstep gives a summary with WorkstepName null.
        /// </summary>
        public static WorkflowSummary ReadFromDB(string workflowName, string workstepType, ISession session)
        {
            if (string.IsNullOrEmpty(workflowName))
                return null;

            Process process = session.QueryOver<Process>()
                .Where(x => x.Name == workflowName)
                .List()
                .FirstOrDefault();
            if (process == null)
                return null;

            WorkflowSummary summary = new WorkflowSummary
            {
                Workflow = process,
                Part1Name = process.Part1Name,
                Part2Name = process.Part2Name
            };

            IList<Workstep> steps = process.Worksteps == null ? new List<Workstep>() :
                process.Worksteps.OrderBy(x => x.Position).ToList();
            for (int i = 0; i < steps.Count; i++)
            {
                if (string.Equals(steps[i].Type, workstepType, StringComparison.OrdinalIgnoreCase))
                {
                    summary.WorkstepName = steps[i].Name;
                    summary.PreviousWorkstepName = i > 0 ? steps[i - 1].Name : null;
                    break;
                }
            }
            return summary;
        }
    }
}
