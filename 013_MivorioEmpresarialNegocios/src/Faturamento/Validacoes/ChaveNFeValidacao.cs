/*
 * Checks an NF-e access key: it must have exactly 44 characters, all of them digits. Validar and
 * ValidarCaracteresChave throw ChaveNFeExececao, and Valida returns the same verdict as a bool.
 */
using System.Text.RegularExpressions;
using Mivorio.Empresarial.Entities.Excecoes;

namespace Mivorio.Empresarial.Negocios.Faturamento.Validacoes
{
    public class ChaveNFeValidacao
    {
        public void Validar(string chave)
        {
            ValidarTamanhoChave(chave);
            ValidarCaracteresChave(chave);
        }

        public void ValidarTamanhoChave(string chave)
        {
            if (chave.Length != 44)
                throw new ChaveNFeExececao("A Chave da nota deve ter 44 caracteres.");
        }

        public void ValidarCaracteresChave(string chave)
        {
            ValidarTamanhoChave(chave);
            // Splitting on any non-digit yields more than one piece as soon as one appears. For
            // example, "12a4" splits into two pieces.
            if (Regex.Split(chave, "[^\\d]").Length > 1)
                throw new ChaveNFeExececao("A Chave deve ter somente caracteres.");
        }

        public bool Valida(string chave)
        {
            return chave.Length == 44 && Regex.Split(chave, "[^\\d]").Length == 1;
        }
    }
}
