/*
 * Field bag for an entity's identification and address data. Codigo is the only nullable number,
 * while NumeroRaisCidade defaults to zero when unset.
 */
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.IntegracaoTributario
{
    public class Entidade
    {
        public int? Codigo;
        public string Bairro;
        public string Endereco;
        public string IE;
        public string NumeroCEP;
        public string NumeroCPFCNPJ;
        public string NumeroEndereco;
        public string NomeFantasia;
        public int NumeroRaisCidade;
        public string RazaoSocial;
        public string SiglaUf;
    }
}
