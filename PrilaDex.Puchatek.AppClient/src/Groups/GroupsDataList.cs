/*
 * Group data in several shapes: a list of groups with their members, a complete group that adds
 * rules, a create body with member ids and rules, a request with rule definitions, and a bare
 * id-and-name info.
 */
using System;
using System.Collections.Generic;

namespace PrilaDex.Puchatek.AppClient.Groups
{
    public class GroupsDataList
    {
        public List<GroupData> Groups { get; set; }
    }

    public class GroupData
    {
        /// <summary>
        /// Members starts empty so a new group can be filled without a null check;
        /// GroupsDataList.Groups gets no such default.
        /// </summary>
        public GroupData()
        {
            Members = new List<GroupMember>();
        }

        public long Id { get; set; }
        public string Name { get; set; }
        public List<GroupMember> Members { get; set; }
    }

    public class GroupDataComplete : GroupData
    {
        public GroupDataComplete()
        {
            Rules = new List<GroupRule>();
        }

        public List<GroupRule> Rules { get; set; }
    }

    public class GroupDataPost
    {
        public GroupDataPost()
        {
            Members = new List<int>();
            Rules = new List<GroupRule>();
        }

        public string Name { get; set; }

        /// <summary>
        /// Members are int ids here, while GroupData.Members holds GroupMember objects.
        /// </summary>
        public List<int> Members { get; set; }

        public List<GroupRule> Rules { get; set; }

    }

    public class GroupMember
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Sended, Received and Archived are separate flags. Contractors holds full entries here,
    /// unlike GroupRuleDef, which lists only contractor ids.
    /// </summary>
    public class GroupRule
    {
        public long Id { get; set; }
        public bool Sended { get; set; }
        public bool Received { get; set; }
        public bool Archived { get; set; }
        public List<GroupRuleContractor> Contractors { get; set; }
        public List<String> Labels { get; set; }
        public OperationState Operation { get; set; }
    }

    public class GroupRuleContractor
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }

    public class GroupRequest
    {
        public long Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Member ids are int while the group Id is long, matching GroupMember.Id against
        /// GroupData.Id.
        /// </summary>
        public List<int> Members { get; set; }
        public List<GroupRuleDef> Rules { get; set; }
    }

    public class GroupRuleDef
    {
        public long Id { get; set; }
        public bool Sended { get; set; }
        public bool Received { get; set; }
        public bool Archived { get; set; }
        public List<long> Contractors { get; set; }
        public List<String> Labels { get; set; }
        public OperationState Operation { get; set; }
    }

    public class GroupInfo
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}
