/*
 * Describes a customer record as exchanged in JSON with the store API. Json.NET binds each
 * property to a snake_case key. Some properties also carry mapper attributes that pair them with
 * the program's own types: the address list, and the sex and person-type enums. The three dates
 * and the sex are nullable, so a key that is absent or null leaves them null rather than a default
 * value.
 */
using Newtonsoft.Json;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Enumeradores;
using Mivorio.Mapper.Anotacoes;
using System;
using System.Collections.Generic;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class ClienteLojaIntegrada
    {
        /// <summary>
        /// This flag and Noticias further down come from two separate keys, "aceita_newsletter" and
        /// "newsletter"; neither is derived from the other.
        /// </summary>
        [JsonProperty(PropertyName = "aceita_newsletter")]
        public bool AceitaNoticias { get; set; }

        [JsonProperty(PropertyName = "resource_uri")]
        public string Caminho { get; set; }

        [JsonProperty(PropertyName = "id")]
        public int Codigo { get; set; }

        [JsonProperty(PropertyName = "id_externo")]
        public int CodigoExterno { get; set; }

        [JsonProperty(PropertyName = "grupo_id")]
        public int CodigoExternoGrupo { get; set; }

        [JsonProperty(PropertyName = "data_criacao")]
        public DateTime? DataCadastro { get; set; }

        [JsonProperty(PropertyName = "data_modificacao")]
        public DateTime? DataModificacao { get; set; }

        [JsonProperty(PropertyName = "data_nascimento")]
        public DateTime? DataNascimento { get; set; }

        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        /// <summary>
        /// The property is private, yet its JsonProperty attribute makes Json.NET read and write it
        /// under "enderecos". Outside code can reach it only through reflection. The mapper tags
        /// pair the list with Endereco on the get side and EnderecoLojaIntegrada on the set side.
        /// </summary>
        [MapeamentoGet(TipoMapeamento.Lista, typeof(Endereco))]
        [MapeamentoSet(TipoMapeamento.Lista, typeof(EnderecoLojaIntegrada))]
        [JsonProperty(PropertyName = "enderecos")]
        private List<EnderecoLojaIntegrada> Enderecos { get; set; }

        [JsonProperty(PropertyName = "ie")]
        public string InscricaoEstadual { get; set; }

        [JsonProperty(PropertyName = "cnpj")]
        public string NumeroCNPJ { get; set; }

        [JsonProperty(PropertyName = "cpf")]
        public string NumeroCPF { get; set; }

        [JsonProperty(PropertyName = "newsletter")]
        public bool Noticias { get; set; }

        [JsonProperty(PropertyName = "nome")]
        public string Nome { get; set; }

        [JsonProperty(PropertyName = "razao_social")]
        public string RazaoSocial { get; set; }

        [JsonProperty(PropertyName = "rg")]
        public string RG { get; set; }
        /// <summary>
        /// Nullable, so a customer with no "sexo" value keeps null instead of falling back to the
        /// enum value 0.
        /// </summary>
        [MapeamentoSet(TipoMapeamento.Padrao, typeof(TipoSexoLojaIntegrada))]
        [MapeamentoGet(TipoMapeamento.Padrao, typeof(Mivorio.Ecommerce.Enumeradores.TipoSexo))]
        [JsonProperty(PropertyName = "sexo")]
        public TipoSexoLojaIntegrada? Sexo { get; set; }

        [JsonProperty(PropertyName = "telefone_celular")]
        public string TelefoneCelular { get; set; }

        [JsonProperty(PropertyName = "telefone_comercial")]
        public string TelefoneComercial { get; set; }

        [JsonProperty(PropertyName = "telefone_principal")]
        public string TelefonePrincipal { get; set; }

        /// <summary>
        /// Unlike Sexo this enum is not nullable, so a JSON body without a "tipo" key leaves the
        /// enum value 0.
        /// </summary>
        [MapeamentoSet(TipoMapeamento.Padrao, typeof(TipoPessoaLojaIntegrada))]
        [MapeamentoGet(TipoMapeamento.Padrao, typeof(Mivorio.Ecommerce.Enumeradores.TipoPessoa))]
        [JsonProperty(PropertyName = "tipo")]
        public TipoPessoaLojaIntegrada TipoPessoa { get; set; }
    }
}
