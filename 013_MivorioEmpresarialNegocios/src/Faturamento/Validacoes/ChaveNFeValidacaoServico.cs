/*
 * Checks that an NF-e key has exactly 44 characters, all digits. The Validar methods throw
 * ChaveNFeExececao, and Valida returns the same check as a bool.
 */
using System;
using System.Text.RegularExpressions;
using Mivorio.Empresarial.Entities.Excecoes;

namespace Mivorio.Empresarial.Negocios.Faturamento.Validacoes
{
    public class ChaveNFeValidacaoServico
    {
        public void Validar(string chave)
        {
            ValidarTamanhoChave(chave);
            ValidarCaracteresChave(chave);
        }

        public void ValidarTamanhoChave(string chave)
        {
            if (chave.Length != 44)
            {
                throw new ChaveNFeExececao("A Chave da nota deve ter 44 caracteres.");
            }
        }

        public void ValidarCaracteresChave(string chave)
        {
            // The length is checked again here, so this method can also be called on its own.
            ValidarTamanhoChave(chave);

            // Splitting on each non-digit gives more than one piece whenever one is present. For
            // example, "12a4" splits into "12" and "4", so its length is 2.
            if(Regex.Split(chave, @"[^\d]").Length > 1)
            {
                throw new ChaveNFeExececao("A Chave deve ter somente caracteres.");
            }
        }

        public bool Valida(string chave)
        {
            // Same two rules as Validar, without throwing.
            return chave.Length == 44 && Regex.Split(chave, @"[^\d]").Length == 1;
        }        
    }
}
