// Stand-in for Volo.Abp.AspNetCore.Mvc and the sign-in (not served): every concrete app service is a
// controller at /api/app/{name}, by the conventions in README.md; input DTOs validated by their declared
// attributes; a unit of work per call; errors as {"error":{"message":...}}; every request signed in as
// admin, who holds every defined permission.
using System;
using System.Linq;
using System.Reflection;
using System.Security.Claims;
using System.Text.Encodings.Web;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Volo.Abp.Application.Services;
using Volo.Abp.Authorization;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.Content;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;

namespace Volo.Abp.AspNetCore.Mvc
{
    public class AbpAspNetCoreMvcModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            var services = context.Services;
            services.AddHttpContextAccessor();
            services.AddAuthentication(AdminAuthenticationHandler.SchemeName)
                .AddScheme<AuthenticationSchemeOptions, AdminAuthenticationHandler>(AdminAuthenticationHandler.SchemeName, null);
            services.AddAuthorization();
            services.AddSingleton<IAuthorizationPolicyProvider, AbpAuthorizationPolicyProvider>();
            services.AddSingleton<IAuthorizationHandler, PermissionRequirementHandler>();
            var modules = services.GetSingletonInstance<IModuleContainer>().Modules;
            services.AddControllers(options =>
                {
                    options.Conventions.Add(new AbpServiceConvention());
                    options.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true;
                    options.Filters.Add<AbpExceptionFilter>();
                    options.Filters.Add<AbpValidationActionFilter>();
                    options.Filters.Add<AbpUnitOfWorkFilter>();
                    options.Filters.Add<RemoteStreamContentResultFilter>();
                    options.ModelBinderProviders.Insert(0, new RemoteStreamContentModelBinderProvider());
                })
                .ConfigureApplicationPartManager(manager =>
                {
                    foreach (var assembly in modules.Select(m => m.Assembly).Distinct().Where(a => manager.ApplicationParts.OfType<AssemblyPart>().All(p => p.Assembly != a)))
                    {
                        manager.ApplicationParts.Add(new AssemblyPart(assembly));
                    }
                    manager.FeatureProviders.Add(new AbpAppServiceControllerFeatureProvider());
                });
            services.Replace(ServiceDescriptor.Transient<IControllerActivator, AbpControllerActivator>());
        }
    }

    public class AbpAppServiceControllerFeatureProvider : ControllerFeatureProvider
    {
        protected override bool IsController(TypeInfo typeInfo) =>
            typeof(IApplicationService).IsAssignableFrom(typeInfo) && typeInfo.IsClass && typeInfo.IsPublic && !typeInfo.IsAbstract && !typeInfo.ContainsGenericParameters;
    }

    /// <summary>Resolves the app service from the request's services and hands it the lazy service provider.</summary>
    public class AbpControllerActivator : IControllerActivator
    {
        public object Create(ControllerContext context)
        {
            var services = context.HttpContext.RequestServices;
            var controller = services.GetRequiredService(context.ActionDescriptor.ControllerTypeInfo.AsType());
            if (controller is ApplicationService applicationService)
            {
                applicationService.LazyServiceProvider = services.GetRequiredService<IAbpLazyServiceProvider>();
            }
            return controller;
        }

        public void Release(ControllerContext context, object controller)
        {
        }
    }

    /// <summary>Routes, verbs and binding sources of the app-service actions.</summary>
    public class AbpServiceConvention : IApplicationModelConvention
    {
        private static readonly (string Verb, string[] Prefixes)[] Verbs =
        {
            ("GET", new[] { "GetList", "GetAll", "Get" }),
            ("PUT", new[] { "Put", "Update" }),
            ("DELETE", new[] { "Delete", "Remove" }),
            ("POST", new[] { "Create", "Add", "Insert", "Post" }),
            ("PATCH", new[] { "Patch" }),
        };

        public void Apply(ApplicationModel application)
        {
            foreach (var controller in application.Controllers.Where(c => typeof(IApplicationService).IsAssignableFrom(c.ControllerType)))
            {
                var name = Regex.Replace(controller.ControllerType.Name, "(AppService|ApplicationService|Service)$", "");
                controller.ControllerName = name;
                foreach (var action in controller.Actions)
                {
                    var methodName = Regex.Replace(action.ActionMethod.Name, "Async$", "");
                    var (verb, prefix) = Verbs.SelectMany(v => v.Prefixes.Select(p => (v.Verb, Prefix: p)))
                        .FirstOrDefault(v => methodName.StartsWith(v.Prefix));
                    verb ??= "POST";
                    var rest = prefix == null ? methodName : methodName.Substring(prefix.Length);
                    var template = "api/app/" + KebabCase(name)
                                   + (action.Parameters.Any(p => p.ParameterName == "id") ? "/{id}" : "")
                                   + (rest.Length > 0 ? "/" + KebabCase(rest) : "");
                    action.Selectors.Clear();
                    action.Selectors.Add(new SelectorModel
                    {
                        AttributeRouteModel = new AttributeRouteModel { Template = template },
                        ActionConstraints = { new HttpMethodActionConstraint(new[] { verb }) }
                    });
                    foreach (var parameter in action.Parameters)
                    {
                        parameter.BindingInfo ??= new BindingInfo();
                        parameter.BindingInfo.BindingSource = parameter.ParameterName == "id" ? BindingSource.Path
                            : typeof(IRemoteStreamContent).IsAssignableFrom(parameter.ParameterType) ? BindingSource.Form
                            : IsSimple(parameter.ParameterType) || verb is "GET" or "DELETE" ? BindingSource.Query
                            : BindingSource.Body;
                    }
                }
            }
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                   || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(Guid) || type == typeof(TimeSpan);
        }

        private static string KebabCase(string name) => Regex.Replace(name, "(?<=[a-z0-9])([A-Z])|(?<=[A-Z])([A-Z][a-z])", "-$1$2").ToLowerInvariant();
    }

    /// <summary>Refuses, before the call, an input that fails the attributes its DTO declares: 400, naming the failing members.</summary>
    public class AbpValidationActionFilter : IActionFilter
    {
        public void OnActionExecuting(ActionExecutingContext context)
        {
            if (!context.ModelState.IsValid)
            {
                var errors = context.ModelState.Where(e => e.Value!.Errors.Count > 0)
                    .Select(e => $"{e.Key}: {string.Join(" ", e.Value!.Errors.Select(error => error.ErrorMessage))}");
                // ABP sends the message "Your request is not valid!" with a separate
                // validationErrors list; this stub puts each member name and its messages into the
                // message text instead.
                var message = "Your request is not valid! " + string.Join("; ", errors);
                context.Result = new ObjectResult(new { error = new { message } }) { StatusCode = StatusCodes.Status400BadRequest };
            }
        }

        public void OnActionExecuted(ActionExecutedContext context)
        {
        }
    }

    /// <summary>Saves the changes of a call at its end, in one transaction for the verbs that write; nothing when it throws.</summary>
    public class AbpUnitOfWorkFilter : IAsyncActionFilter
    {
        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            var dbContexts = context.HttpContext.RequestServices.GetServices<IAbpEfCoreDbContext>().ToList();
            var transactional = !HttpMethods.IsGet(context.HttpContext.Request.Method);
            var transactions = transactional
                ? await Task.WhenAll(dbContexts.Select(db => db.Database.BeginTransactionAsync()))
                : Array.Empty<Microsoft.EntityFrameworkCore.Storage.IDbContextTransaction>();
            try
            {
                var executed = await next();
                if (executed.Exception != null && !executed.ExceptionHandled)
                {
                    return;
                }
                foreach (var db in dbContexts)
                {
                    await db.SaveChangesAsync();
                }
                foreach (var transaction in transactions)
                {
                    await transaction.CommitAsync();
                }
            }
            finally
            {
                foreach (var transaction in transactions)
                {
                    await transaction.DisposeAsync();
                }
            }
        }
    }

    public class AbpExceptionFilter : IExceptionFilter
    {
        private readonly ILogger<AbpExceptionFilter> _logger;

        public AbpExceptionFilter(ILogger<AbpExceptionFilter> logger)
        {
            _logger = logger;
        }

        public void OnException(ExceptionContext context)
        {
            var exception = context.Exception;
            // Fewer cases than ABP, which also gives 400 for validation errors, 409 for
            // concurrency conflicts, 501 for NotImplementedException, a status from
            // IHasHttpStatusCode, and 401 when authorization fails for a user who is not signed
            // in; here those fall to 500 or 403.
            var status = exception switch
            {
                IUserFriendlyException or IBusinessException or AbpAuthorizationException => StatusCodes.Status403Forbidden,
                EntityNotFoundException => StatusCodes.Status404NotFound,
                _ => StatusCodes.Status500InternalServerError
            };
            if (status == StatusCodes.Status500InternalServerError)
            {
                _logger.LogError(exception, "Unhandled exception in {Action}", context.ActionDescriptor.DisplayName);
            }
            // Every exception's own message is sent, 500s included, whereas ABP replaces the
            // message of an exception that is not user-friendly with a generic one unless it is
            // set to send exception details.
            context.Result = new ObjectResult(new { error = new { message = exception.Message } }) { StatusCode = status };
            context.ExceptionHandled = true;
        }
    }

    public class RemoteStreamContentResultFilter : IAsyncResultFilter
    {
        public Task OnResultExecutionAsync(ResultExecutingContext context, ResultExecutionDelegate next)
        {
            if (context.Result is ObjectResult { Value: IRemoteStreamContent content })
            {
                context.Result = new FileStreamResult(content.GetStream(), content.ContentType) { FileDownloadName = content.FileName };
            }
            return next();
        }
    }

    public class RemoteStreamContentModelBinderProvider : IModelBinderProvider
    {
        public IModelBinder? GetBinder(ModelBinderProviderContext context) =>
            typeof(IRemoteStreamContent).IsAssignableFrom(context.Metadata.ModelType) ? new RemoteStreamContentModelBinder() : null;
    }

    /// <summary>Binds a multipart form file to an IRemoteStreamContent parameter.</summary>
    public class RemoteStreamContentModelBinder : IModelBinder
    {
        public async Task BindModelAsync(ModelBindingContext bindingContext)
        {
            var form = await bindingContext.HttpContext.Request.ReadFormAsync();
            var file = form.Files.GetFile(bindingContext.ModelName) ?? form.Files.FirstOrDefault();
            if (file != null)
            {
                bindingContext.Result = ModelBindingResult.Success(new RemoteStreamContent(file.OpenReadStream(), file.FileName, file.ContentType));
            }
        }
    }

    /// <summary>The sign-in stand-in: every request is the user admin, holding every permission that is defined.</summary>
    public class AdminAuthenticationHandler : AuthenticationHandler<AuthenticationSchemeOptions>
    {
        public const string SchemeName = "Admin";
        private readonly PermissionDefinitionManager _permissions;

        public AdminAuthenticationHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder, PermissionDefinitionManager permissions)
            : base(options, logger, encoder)
        {
            _permissions = permissions;
        }

        protected override Task<AuthenticateResult> HandleAuthenticateAsync()
        {
            var identity = new ClaimsIdentity(SchemeName);
            identity.AddClaim(new Claim(ClaimTypes.Name, "admin"));
            identity.AddClaims(_permissions.GetNames().Select(name => new Claim(AbpClaimTypes.Permission, name)));
            return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(identity), SchemeName)));
        }
    }
}
