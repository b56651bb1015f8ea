/*
 * Reads the supplier line of a purchase-order import file and turns it into a supplier record.
 * GerarSegmentoA splits a semicolon-separated line into typed, trimmed fields, and
 * ConverterParaEntidade then either returns the supplier already stored under the given code or
 * builds a new one from those fields, the import settings and a city found by its RAIS code. A new
 * supplier is returned without being saved by this code.
 */
using Mivorio.Empresarial.BD.Tabelas.Arquivos.ImportarDados.OrdemDeCompra.Dtos;
using Mivorio.Empresarial.BD.Tabelas.Compras;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums;
using System;
using System.Linq;

namespace Mivorio.Empresarial.BD.Tabelas.Arquivos.ImportarDados.OrdemDeCompra.Segmentos
{
    public class SegmentoA
    {
        /// <summary>
        /// The line must split into exactly this many parts, although only parts 1 to 15 are read;
        /// part 0 and parts 16 onward are ignored.
        /// </summary>
        private const int _colunasEsperadas = 23;

        public string Bairro { get; private set; }
        public string Cep { get; private set; }
        public int? CodigoFornecedor { get; private set; }
        public int CodigoRais { get; private set; }
        public string Complemento { get; private set; }
        public string CpfCnpj { get; private set; }
        public string Ddd { get; private set; }
        public string Email { get; private set; }
        public string Endereco { get; private set; }
        public string InscricaoEstadual { get; private set; }
        public string InscricaoMunicipal { get; private set; }
        public string NomeFantasia { get; private set; }
        public int NumeroEndereco { get; private set; }
        public string RazaoSocial { get; private set; }
        public string Telefone { get; private set; }

        public static SegmentoA GerarSegmentoA(string linha)
        {
            if (string.IsNullOrWhiteSpace(linha))
                throw new ArgumentException("Linha não pode ser vazia.");

            var partes = linha.Split(';');
            if (partes.Length != _colunasEsperadas)
                throw new InvalidOperationException($"Segmento A inválido: esperado {_colunasEsperadas} colunas, mas recebido {partes.Length}.");

            // Optional text fields become null when blank; a non-numeric supplier code becomes
            // null and a non-numeric address number becomes 0, but a non-numeric RAIS code throws,
            // because the city lookup in ConverterParaEntidade depends on it.
            return new SegmentoA
            {
                CodigoFornecedor = int.TryParse(partes[1], out var codigoFornecedor) ? codigoFornecedor : null,
                RazaoSocial = partes[2].Trim(),
                NomeFantasia = partes[3].Trim(),
                CpfCnpj = partes[4].Trim(),
                Cep = partes[5].Trim(),
                CodigoRais = int.TryParse(partes[6], out var codigoRais)
                    ? codigoRais
                    : throw new InvalidOperationException("Código RAIS inválido."),
                Endereco = partes[7].Trim(),
                NumeroEndereco = int.TryParse(partes[8], out var numero) ? numero : 0,
                Complemento = string.IsNullOrWhiteSpace(partes[9]) ? null : partes[9].Trim(),
                Bairro = partes[10].Trim(),
                InscricaoEstadual = string.IsNullOrWhiteSpace(partes[11]) ? null : partes[11].Trim(),
                InscricaoMunicipal = string.IsNullOrWhiteSpace(partes[12]) ? null : partes[12].Trim(),
                Ddd = string.IsNullOrWhiteSpace(partes[13]) ? null : partes[13].Trim(),
                Telefone = string.IsNullOrWhiteSpace(partes[14]) ? null : partes[14].Trim(),
                Email = string.IsNullOrWhiteSpace(partes[15]) ? null : partes[15].Trim()
            };
        }

        public Entidade ConverterParaEntidade(
                        ImportarArquivoOrdemCompraDto dto,
                        BancoContexto contexto)
        {
            // An existing supplier is returned as stored, with none of the line's fields applied
            // to it.
            var entidade = contexto.BuscarTodosRegistros<Entidade>(x => x.Codigo == CodigoFornecedor).FirstOrDefault();
            if (entidade != null)
                return entidade;

            // The city is required for a new supplier, so a RAIS code with no matching Cidade
            // stops the conversion with an exception.
            var codCidade = contexto.BuscarTodosRegistros<Cidade>(x => x.CodigoRais == CodigoRais).FirstOrDefault()
                            ?? throw new InvalidOperationException($"Cidade com Código RAIS {CodigoRais} não encontrada.");


            var agora = DateTime.Now; //não tirar esta linha !!

            // The CPF/CNPJ is first stripped of formatting, and more than 11 remaining digits
            // select CNPJ formatting, otherwise CPF formatting, so 14 digits are formatted as a
            // CNPJ and 11 as a CPF. The CEP gets a hyphen only when it is exactly 8 numeric
            // characters, so "12345678" becomes "12345-678" while any other value is kept as read.
            // A blank state registration is stored as "ISENTO", and the municipal registration
            // goes into Observacoes.
            var fornecedor = new Entidade
            {
                Cliente = true,
                Ativo = true,
                DataCadastro = agora,
                DataAtualizacao = agora,
                Nome = RazaoSocial,
                NomeFantasia = NomeFantasia,
                NumeroCPFCNPJ = UtilitarioTexto.RemoverFormatacaoCnpjCpf(CpfCnpj).Length > 11 ? UtilitarioTexto.FormatarCnpj(UtilitarioTexto.RemoverFormatacaoCnpjCpf(CpfCnpj)) : UtilitarioTexto.FormatarCpf(UtilitarioTexto.RemoverFormatacaoCnpjCpf(CpfCnpj)),
                NumeroCPFCNPJSemFormatacao = UtilitarioTexto.RemoverFormatacaoCnpjCpf(CpfCnpj),
                CEP = string.IsNullOrEmpty(Cep) || Cep.Length != 8 || !long.TryParse(Cep, out _)
                        ? Cep
                        : $"{Cep.Substring(0, 5)}-{Cep.Substring(5, 3)}",
                CodigoUsuario = dto.CodigoUsuario,
                CodigoUsuarioAtualizou = dto.CodigoUsuario,
                CodigoFilial = dto.CodigoFilial,
                NumeroSequencial = CodigoRais,
                Endereco = Endereco,
                NumeroEndereco = NumeroEndereco,
                DescricaoComplemento = Complemento,
                Bairro = Bairro,
                InscricaoEstadual = string.IsNullOrWhiteSpace(InscricaoEstadual) ? "ISENTO" : InscricaoEstadual,
                Observacoes = InscricaoMunicipal,
                NumeroDdd = Ddd,
                Telefone = Telefone,
                Email = Email,
                CodigoCidade = codCidade.Codigo,
            };

            return fornecedor;
        }

    }
}
