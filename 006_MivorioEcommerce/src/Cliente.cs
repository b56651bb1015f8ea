/*
 * Carries a customer record as plain settable properties with no logic of its own. Identity
 * numbers and phone numbers are kept as strings, the three dates are nullable, and the addresses
 * are a list of Endereco objects.
 */
using System;
using System.Collections.Generic;
using Mivorio.Ecommerce.Enumeradores;

namespace Mivorio.Ecommerce
{
    public class Cliente
    {
        public bool AceitaNoticias { get; set; }
        public string Caminho { get; set; }
        public int Codigo { get; set; }
        public int CodigoExterno { get; set; }
        public int CodigoGrupo { get; set; }
        /// <summary>
        /// These dates are nullable, so null means no value was set. That is distinct from
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? DataCadastro { get; set; }
        public DateTime? DataModificacao { get; set; }
        public DateTime? DataNascimento { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Nothing initialises this list, so it stays null until a caller assigns one. Check for
        /// null before iterating or adding.
        /// </summary>
        public List<Endereco> Enderecos { get; set; }
        public string InscricaoEstadual { get; set; }
        public string NumeroCNPJ { get; set; }
        public string NumeroCPF { get; set; }
        public bool Noticias { get; set; }
        public string Nome { get; set; }
        public string RazaoSocial { get; set; }
        public string RG { get; set; }
        public TipoSexo Sexo { get; set; }
        public string TelefoneCelular { get; set; }
        public string TelefoneComercial { get; set; }
        public string TelefonePrincipal { get; set; }
        public TipoPessoa TipoPessoa { get; set; }
    }
}
