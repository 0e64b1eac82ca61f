using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace DslEditorPowerToy.Languages.EditorConfiguration
{
    #region DslDomainHasDslEditors

    /// <summary>
    /// Embedding relationship: each DslEditor is owned by at most one DslDomain, and deleting or
    /// copying the link carries the DslEditor with it, as set by PropagatesDelete and
    /// PropagatesCopy on the DslEditor role.
    /// </summary>
    [CLSCompliant(true)]
    [DescriptionResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomainHasDslEditors.Description", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
    [DomainObjectId("1617bc4f-c691-43d2-97c2-02a091bf698c")]
    [DomainRelationship(IsEmbedding = true)]
    [DisplayNameResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomainHasDslEditors.DisplayName", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
    public class DslDomainHasDslEditors : ElementLink
    {
        #region Identifiers
        /// <summary>
        /// DslDomainHasDslEditors domain class Id.
        /// </summary>
        public static readonly Guid DomainClassId = new Guid(0x1617bc4f, 0xc691, 0x43d2, 0x97, 0xc2, 0x02, 0xa0, 0x91, 0xbf, 0x69, 0x8c);

        /// <summary>
        /// DslDomain domain role Id.
        /// </summary>
        public static readonly Guid DslDomainDomainRoleId = new Guid(0x1887b380, 0x4dec, 0x45c0, 0x8a, 0xc7, 0x35, 0xbd, 0xdf, 0xb3, 0xb5, 0x50);

        /// <summary>
        /// DslEditor domain role Id.
        /// </summary>
        public static readonly Guid DslEditorDomainRoleId = new Guid(0x168bd8a7, 0x01b3, 0x49fc, 0xb2, 0x05, 0x94, 0xb9, 0x53, 0x43, 0xad, 0xfb);
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor. Creates a DslDomainHasDslEditors link in the same partition as the given DslDomain.
        /// </summary>
        /// <param name="source">DslDomain to use as the source of the relationship.</param>
        /// <param name="target">DslEditor to use as the target of the relationship.</param>
        public DslDomainHasDslEditors(DslDomain source, DslEditor target)
            : base((source != null ? source.Partition : null), new RoleAssignment[] { new RoleAssignment(DslDomainDomainRoleId, source), new RoleAssignment(DslEditorDomainRoleId, target) }, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="store">Store where new link is to be created.</param>
        /// <param name="roleAssignments">List of relationship role assignments.</param>
        public DslDomainHasDslEditors(Store store, params RoleAssignment[] roleAssignments)
            : base((store != null ? store.DefaultPartition : null), roleAssignments, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="store">Store where new link is to be created.</param>
        /// <param name="roleAssignments">List of relationship role assignments.</param>
        /// <param name="propertyAssignments">List of properties assignments to set on the new link.</param>
        public DslDomainHasDslEditors(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
            : base((store != null ? store.DefaultPartition : null), roleAssignments, propertyAssignments)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="partition">Partition where new link is to be created.</param>
        /// <param name="roleAssignments">List of relationship role assignments.</param>
        public DslDomainHasDslEditors(Partition partition, params RoleAssignment[] roleAssignments)
            : base(partition, roleAssignments, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="partition">Partition where new link is to be created.</param>
        /// <param name="roleAssignments">List of relationship role assignments.</param>
        /// <param name="propertyAssignments">List of properties assignments to set on the new link.</param>
        public DslDomainHasDslEditors(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
            : base(partition, roleAssignments, propertyAssignments)
        {
        }
        #endregion

        #region DslDomain domain role code
        /// <summary>
        /// Gets or sets DslDomain.
        /// </summary>
        [DisplayNameResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomainHasDslEditors/DslDomain.DisplayName", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
        [DomainObjectId("1887b380-4dec-45c0-8ac7-35bddfb3b550")]
        [DescriptionResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomainHasDslEditors/DslDomain.Description", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
        [DomainRole(DomainRoleOrder.Source, PropertyName = "DslEditors", PropertyDisplayNameKey = "DslEditorPowerToy.Languages.EditorConfiguration.DslDomainHasDslEditors/DslDomain.PropertyDisplayName", Multiplicity = Multiplicity.ZeroMany)]
        public virtual DslDomain DslDomain
        {
            [DebuggerStepThrough]
            get
            {
                // The cast throws if the role player is not a DslDomain; a link with no player set
                // yields null.
                return (DslDomain)DomainRoleInfo.GetRolePlayer(this, DslDomainDomainRoleId);
            }
            [DebuggerStepThrough]
            set
            {
                // Assigning a role player re-points this link rather than creating a new one, so
                // the other end keeps its link.
                DomainRoleInfo.SetRolePlayer(this, DslDomainDomainRoleId, value);
            }
        }

        /// <summary>
        /// Gets DslDomain.
        /// </summary>
        [DebuggerStepThrough]
        public static DslDomain GetDslDomain(DslEditor element)
        {
            // Returns null when the DslEditor is not yet embedded in any DslDomain, since the
            // DslEditor role allows zero or one link.
            return DomainRoleInfo.GetLinkedElement(element, DslEditorDomainRoleId) as DslDomain;
        }

        /// <summary>
        /// Sets DslDomain.
        /// </summary>
        [DebuggerStepThrough]
        public static void SetDslDomain(DslEditor element, DslDomain newDslDomain)
        {
            // Passing null detaches the DslEditor from its current DslDomain; the embedding rule
            // means it can have only one.
            DomainRoleInfo.SetLinkedElement(element, DslEditorDomainRoleId, newDslDomain);
        }
        #endregion

        #region DslEditor domain role code
        /// <summary>
        /// Gets or sets DslEditor.
        /// </summary>
        [DisplayNameResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomainHasDslEditors/DslEditor.DisplayName", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
        [DomainRole(DomainRoleOrder.Target, PropertyName = "DslDomain", PropertyDisplayNameKey = "DslEditorPowerToy.Languages.EditorConfiguration.DslDomainHasDslEditors/DslEditor.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = true, Multiplicity = Multiplicity.ZeroOne)]
        [DescriptionResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomainHasDslEditors/DslEditor.Description", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
        [DomainObjectId("168bd8a7-01b3-49fc-b205-94b95343adfb")]
        public virtual DslEditor DslEditor
        {
            [DebuggerStepThrough]
            get
            {
                // Same pattern as the DslDomain getter: an invalid cast throws, an unset player
                // gives null.
                return (DslEditor)DomainRoleInfo.GetRolePlayer(this, DslEditorDomainRoleId);
            }
            [DebuggerStepThrough]
            set
            {
                DomainRoleInfo.SetRolePlayer(this, DslEditorDomainRoleId, value);
            }
        }

        /// <summary>
        /// Gets a list of DslEditors.
        /// </summary>
        [DebuggerStepThrough]
        public static LinkedElementCollection<DslEditor> GetDslEditors(DslDomain element)
        {
            // The collection is live: adding or removing items creates or deletes
            // DslDomainHasDslEditors links in the store, so changes need an open transaction.
            return new LinkedElementCollection<DslEditor>(element, DslDomainDomainRoleId);
        }
        #endregion

        #region DslDomain link accessor
        /// <summary>
        /// Get the list of DslDomainHasDslEditors links to a DslDomain.
        /// </summary>
        [DebuggerStepThrough]
        public static ReadOnlyCollection<DslDomainHasDslEditors> GetLinksToDslEditors(DslDomain dslDomainInstance)
        {
            // The source role is ZeroMany, so this may return an empty collection but never more
            // than one link per embedded DslEditor.
            return DomainRoleInfo.GetElementLinks<DslDomainHasDslEditors>(dslDomainInstance, DslDomainDomainRoleId);
        }
        #endregion

        #region DslEditor link accessor
        /// <summary>
        /// Get the DslDomainHasDslEditors link to a DslEditor.
        /// </summary>
        [DebuggerStepThrough]
        public static DslDomainHasDslEditors GetLinkToDslDomain(DslEditor dslEditorInstance)
        {
            IList<DslDomainHasDslEditors> links = DomainRoleInfo.GetElementLinks<DslDomainHasDslEditors>(dslEditorInstance, DslEditorDomainRoleId);
            // Only checked in debug builds; in release builds a broken multiplicity silently
            // returns the first link.
            Debug.Assert(links.Count <= 1, "Multiplicity of DslEditor not obeyed.");
            // A DslEditor that is not embedded has no link, so callers must handle null.
            if (links.Count == 0)
            {
                return null;
            }
            else
            {
                return links[0];
            }
        }
        #endregion

        #region DslDomainHasDslEditors instance accessors
        /// <summary>
        /// Get any DslDomainHasDslEditors links between a given DslDomain and a DslEditor.
        /// </summary>
        [DebuggerStepThrough]
        public static ReadOnlyCollection<DslDomainHasDslEditors> GetLinks(DslDomain source, DslEditor target)
        {
            List<DslDomainHasDslEditors> outLinks = new List<DslDomainHasDslEditors>();
            IList<DslDomainHasDslEditors> links = DomainRoleInfo.GetElementLinks<DslDomainHasDslEditors>(source, DslDomainDomainRoleId);
            foreach (DslDomainHasDslEditors link in links)
            {
                // target is dereferenced here, so a null target throws NullReferenceException
                // instead of returning an empty list.
                if (target.Equals(link.DslEditor))
                {
                    outLinks.Add(link);
                }
            }
            // With an embedding relationship at most one link can match, so the result holds zero
            // or one item in a consistent store.
            return outLinks.AsReadOnly();
        }

        /// <summary>
        /// Get the one DslDomainHasDslEditors link between a given DslDomain and DslEditor.
        /// </summary>
        [DebuggerStepThrough]
        public static DslDomainHasDslEditors GetLink(DslDomain source, DslEditor target)
        {
            IList<DslDomainHasDslEditors> links = DomainRoleInfo.GetElementLinks<DslDomainHasDslEditors>(source, DslDomainDomainRoleId);
            foreach (DslDomainHasDslEditors link in links)
            {
                // As in GetLinks, a null target throws rather than returning null.
                if (target.Equals(link.DslEditor))
                {
                    return link;
                }
            }
            // Reached when source has no link to target, including when source has no DslEditors
            // at all.
            return null;
        }
        #endregion
    }
    #endregion
}
