/*
 * Links the given handlers into one chain in argument order and asks it for an entry's parser, so
 * earlier handlers win when several match.
 */
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.ChainOfResponsibility
{
    public class RecordTypeHandlerChain
    {
        private readonly RecordTypeHandler[] _handlers;

        public RecordTypeHandlerChain(params RecordTypeHandler[] handlers)
        {
            _handlers = handlers;

            for (var i = 0; i < handlers.Length - 1; ++i)
            {
                _handlers[i].SetSuccessor(_handlers[i + 1]);
            }
        }

        public IFileEntryParser GetParser(string entry)
        {
            // At least one handler must be passed, since this indexes the first.
            return _handlers[0].TryGetParser(entry);
        }

    }
}
