/*
 * Turns outgoing server messages into JSON and incoming JSON back into concrete client message
 * objects, choosing the class by the JSON "Type" property; anything unreadable or unknown becomes
 * ClientMessage.Empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreLor.Services.Common.Messages.Client.Base;
using CalreLor.Services.Common.Messages.Server.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CalreLor.Services.Common.Messages
{
    public class MessageSerializer : IMessageSerializer
    {
        /// <summary>
        /// Keyed by simple class name, so two concrete client messages with the same name in
        /// different namespaces make ToDictionary throw at construction.
        /// </summary>
        private readonly Dictionary<string, Type> _clientMessageTypes;

        public MessageSerializer(ICalreLorModuleService moduleService)
        {
            if (moduleService is null)
            {
                throw new ArgumentNullException(nameof(moduleService));
            }

            // Assemblies are scanned once here, so later-loaded modules are not seen.
            _clientMessageTypes = moduleService.GetModuleAssemblies()
                .SelectMany(assembly => assembly.GetTypes())
                .Where(type => type.IsSubclassOf(typeof(ClientMessage)) && !type.IsAbstract)
                .ToDictionary(type => type.Name);
        }

        public string SerializeServerMessage(ServerMessage message) => JsonConvert.SerializeObject(message);

        public ClientMessage DeserializeClientMessage(string json)
        {
            try
            {
                var message = JObject.Parse(json);
                var typeName = message.Value<string>(nameof(ClientMessage.Type));

                // A missing "Type" or an unregistered name falls back to Empty instead of
                // throwing.
                return typeName != null && _clientMessageTypes.TryGetValue(typeName, out var type)
                    ? (ClientMessage)message.ToObject(type)
                    : ClientMessage.Empty;
            }
            catch (JsonException)
            {
                // Only JSON parse or conversion errors are swallowed; other exceptions still
                // propagate.
                return ClientMessage.Empty;
            }
        }
    }
}
