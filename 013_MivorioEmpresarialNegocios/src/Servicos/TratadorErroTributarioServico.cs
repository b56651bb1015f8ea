/*
 * Turns database errors into user-facing messages by scanning the exception text for known
 * foreign-key constraint names and returning the mapped message on the first match. A false result
 * tells the caller to handle the exception in some other way.
 */
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    public class TratadorErroTributarioServico : ITratadorErroTributarioServico
    {
        private static readonly Dictionary<string, string> Constraints = new Dictionary<string, string>
        {
            { "fklctoctbplanoespesccred", "Conta de crédito não cadastrada no Plano de Contas. Verifique o cadastro no sistema Tributário." },
            { "fklctoctbplanoespescdeb", "Conta de débito não cadastrada no Plano de Contas. Verifique o cadastro no sistema Tributário." },
            { "fklctofissaicfopcfop", "Verifique se o CFOP informado possui cadastro no sistema Tributário." },
            { "fklctofisentcfopcfop", "Verifique se o CFOP informado possui cadastro no sistema Tributário." },
            { "fkcreditofeddebitofed", "Débito não encontrado no sistema Tributário." }
        };

        public bool TentarTratarErro(Exception ex, out string mensagemTratada)
        {
            // Assigned first because an out parameter must be set on every path, including the
            // false return.
            mensagemTratada = string.Empty;
            string msg = ex.Message ?? string.Empty;

            // Keys are matched as case-insensitive substrings. Dictionary enumeration order is not
            // guaranteed, so a message that names two constraints may map to either of them.
            foreach (string constraint in Constraints.Keys)
            {
                if (msg.IndexOf(constraint, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    mensagemTratada = Constraints[constraint];
                    return true;
                }
            }
            return false;
        }
    }
}
