/*
 * Holds one imported NFS-e: client code and document, dates, number, series, total, key, a
 * duplicate flag, its items and optional data for registering the client. The constructor creates
 * an empty Itens list, so items can be added without a null check.
 */
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseFaturamento
{
    public class NfseImportacao
    {
        public int Id { get; set; }
        public int CodigoCliente { get; set; }
        public bool BoolCnpj { get; set; }
        public string CpfCnpjCliente { get; set; }
        public NfseImportacaoCliente DadosCadastrarCliente { get; set; }
        public DateTime DataEmissao { get; set; }
        public DateTime DataCompetencia { get; set; }
        public int Documento { get; set; }
        public string NomeCliente { get; set; }
        public bool NotaDuplicada { get; set; }
        public string Serie { get; set; }
        public double ValorTotal { get; set; }
        public string ChaveNfse { get; set; }
        public List<NfseImportacaoItem> Itens { get; set; }

        public NfseImportacao()
        {
            Itens = new List<NfseImportacaoItem>();
        }
    }

    /// <summary>
    /// Plain address and contact data; unlike Itens, the DadosCadastrarCliente property that holds
    /// it is not created by a constructor and starts null.
    /// </summary>
    public class NfseImportacaoCliente
    {
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string CpfCnpj { get; set; }
        public string Complemento { get; set; }
        public string Email { get; set; }
        public string Endereco { get; set; }
        public string EnderecoNumero { get; set; }
        public string InscricaoMunicipal { get; set; }
    }
}
