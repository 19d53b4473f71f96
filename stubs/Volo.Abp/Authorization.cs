// Stand-in for Volo.Abp.Authorization and Volo.Abp.Localization (not served): permission definitions
// and an ASP.NET Core policy for each defined permission, an undefined name refused.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Localization;

namespace Volo.Abp.Localization
{
    public class LocalizableString
    {
        public Type ResourceType { get; }
        public string Name { get; }

        private LocalizableString(Type resourceType, string name)
        {
            ResourceType = resourceType;
            Name = name;
        }

        public static LocalizableString Create<TResource>(string name) => new(typeof(TResource), name);
    }
}

namespace Volo.Abp.Authorization.Permissions
{
    public class PermissionDefinition
    {
        public string Name { get; }
        public LocalizableString? DisplayName { get; }
        public List<PermissionDefinition> Children { get; } = new();

        public PermissionDefinition(string name, LocalizableString? displayName)
        {
            Name = name;
            DisplayName = displayName;
        }

        public PermissionDefinition AddChild(string name, LocalizableString? displayName = null)
        {
            var child = new PermissionDefinition(name, displayName);
            Children.Add(child);
            return child;
        }
    }

    public class PermissionGroupDefinition
    {
        public string Name { get; }
        public List<PermissionDefinition> Permissions { get; } = new();

        public PermissionGroupDefinition(string name)
        {
            Name = name;
        }

        public PermissionDefinition AddPermission(string name, LocalizableString? displayName = null)
        {
            var permission = new PermissionDefinition(name, displayName);
            Permissions.Add(permission);
            return permission;
        }
    }

    public interface IPermissionDefinitionContext
    {
        PermissionGroupDefinition AddGroup(string name);
    }

    public interface IPermissionDefinitionProvider
    {
        void Define(IPermissionDefinitionContext context);
    }

    /// <summary>Registered by convention and exposed as IPermissionDefinitionProvider, as its name ends so.</summary>
    public abstract class PermissionDefinitionProvider : IPermissionDefinitionProvider, ITransientDependency
    {
        public abstract void Define(IPermissionDefinitionContext context);
    }

    /// <summary>Runs every PermissionDefinitionProvider once and holds the names they define.</summary>
    public class PermissionDefinitionManager : IPermissionDefinitionContext, ISingletonDependency
    {
        private readonly List<PermissionGroupDefinition> _groups = new();
        private readonly HashSet<string> _names = new();

        public PermissionDefinitionManager(IEnumerable<IPermissionDefinitionProvider> providers)
        {
            foreach (var provider in providers)
            {
                provider.Define(this);
            }
            _groups.SelectMany(g => g.Permissions).ToList().ForEach(AddName);
        }

        public PermissionGroupDefinition AddGroup(string name)
        {
            var group = new PermissionGroupDefinition(name);
            _groups.Add(group);
            return group;
        }

        public IReadOnlyCollection<string> GetNames() => _names;

        /// <summary>A name defined twice is refused, as ABP refuses it.</summary>
        private void AddName(PermissionDefinition permission)
        {
            if (!_names.Add(permission.Name))
            {
                throw new AbpException("There is already an existing permission with name: " + permission.Name);
            }
            permission.Children.ForEach(AddName);
        }
    }

    public class PermissionRequirement : IAuthorizationRequirement
    {
        public string PermissionName { get; }

        public PermissionRequirement(string permissionName)
        {
            PermissionName = permissionName;
        }
    }

    /// <summary>A policy for each name; the requirement holds only where the name is defined and the user holds it.</summary>
    public class AbpAuthorizationPolicyProvider : DefaultAuthorizationPolicyProvider
    {
        public AbpAuthorizationPolicyProvider(IOptions<AuthorizationOptions> options) : base(options)
        {
        }

        public override async Task<AuthorizationPolicy?> GetPolicyAsync(string policyName)
        {
            // Any name without a registered policy gets a permission policy here, where ABP builds
            // one only for a defined permission and returns null otherwise; in this stub the
            // handler below is what refuses an undefined name.
            return await base.GetPolicyAsync(policyName)
                   ?? new AuthorizationPolicyBuilder().AddRequirements(new PermissionRequirement(policyName)).Build();
        }
    }

    public class PermissionRequirementHandler : AuthorizationHandler<PermissionRequirement>
    {
        private readonly PermissionDefinitionManager _definitions;

        public PermissionRequirementHandler(PermissionDefinitionManager definitions)
        {
            _definitions = definitions;
        }

        protected override Task HandleRequirementAsync(AuthorizationHandlerContext context, PermissionRequirement requirement)
        {
            // This stub grants from the user's "permission" claims, while ABP's handler asks its
            // permission checker, which reads the grants stored for the user, role or client.
            if (_definitions.GetNames().Contains(requirement.PermissionName)
                && context.User.HasClaim(AbpClaimTypes.Permission, requirement.PermissionName))
            {
                context.Succeed(requirement);
            }
            return Task.CompletedTask;
        }
    }

    public static class AbpClaimTypes
    {
        public const string Permission = "permission";
    }
}
