/*
 * Reads and writes rows of the RegistroArmamento table through LINQ to DB on a BancoContextoBase
 * supplied by the caller. Lookups filter by client and material or by record code. Single-row
 * update and delete are handed to the context's own Atualizar and Deletar. A set-based update
 * stamps the write-off date and note on matching rows, and an explicit column list performs the
 * insert.
 */
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Armamento;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio.Armamento
{
    public class BuscaArmamentosServico
    {
        #region Atributos

        /// <summary>
        /// Shared by every method; the class never creates or disposes the context, so the caller
        /// owns its lifetime and connection.
        /// </summary>
        public readonly BancoContextoBase _contexto;

        #endregion

        #region Métodos

        public BuscaArmamentosServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public List<RegistroArmamento> BuscarRegistrosArmamentos(int codigoCliente, long codigoMaterial)
        {
            // Returns every record of that material for that client, or an empty list when none
            // match.
            return _contexto.RegistroArmamento.Where(registroArmamento => registroArmamento.CodigoCliente == codigoCliente && registroArmamento.CodigoMaterial == codigoMaterial).ToList();
        }

        public RegistroArmamento BuscarRegistroArmamento(long codigoArmamento)
        {
            // FirstOrDefault returns null when no record has this code, so callers must handle a
            // missing record.
            return _contexto.RegistroArmamento.Where(registroArmamento => registroArmamento.Codigo == codigoArmamento).FirstOrDefault();
        }

        public void AtualizarRegistroArmamento(RegistroArmamento registroArmamento)
        {
            _contexto.Atualizar(registroArmamento);
        }

        public void ExcluirRegistroArmamento(RegistroArmamento registroArmamento)
        {
            _contexto.Deletar(registroArmamento);
        }

        public void AtualizarCamposDataBaixaNotaFiscal(int codigoMaterial, int codigoCliente, DateTime dataBaixa, int codigoNota)
        {
            // Runs as one UPDATE in the database without loading entities, and stamps the same
            // date and note on every row for that material and client at once.
            _contexto.RegistroArmamento.Where(w => w.CodigoMaterial == codigoMaterial && w.CodigoCliente == codigoCliente).Set(s => s.DataBaixaArmamento, dataBaixa).Set(s => s.CodigoNota, codigoNota).Update();
        }

        public void InserirRegistroArmamento(RegistroArmamento registroArmamento)
        {
            // Builds the INSERT from an explicit column list. Codigo is not assigned, so the
            // database supplies the key, and any new column on the table must be added here or it
            // will be left unset.
            _contexto.RegistroArmamento
                .Value(v => v.CodigoCliente, registroArmamento.CodigoCliente)
                .Value(v => v.CodigoMaterial, registroArmamento.CodigoMaterial)
                .Value(v => v.CodigoUsuario, registroArmamento.CodigoUsuario)
                .Value(v => v.CodigoNota, registroArmamento.CodigoNota)
                .Value(v => v.CodigoUsuarioAtualizou, registroArmamento.CodigoUsuarioAtualizou)
                .Value(v => v.DataAtualizacao, registroArmamento.DataAtualizacao)
                .Value(v => v.DataBaixaArmamento, registroArmamento.DataBaixaArmamento)
                .Value(v => v.DataCadastro, registroArmamento.DataCadastro)
                .Value(v => v.DataValidadeRegistro, registroArmamento.DataValidadeRegistro)
                .Value(v => v.DescricaoRegistro, registroArmamento.DescricaoRegistro)
                .Value(v => v.ImgDocumentoIdentificacao, registroArmamento.ImgDocumentoIdentificacao)
                .Value(v => v.ImgRegistro, registroArmamento.ImgRegistro)
                .Value(v => v.NumeroSerie, registroArmamento.NumeroSerie)
                .Value(v => v.CodigoItem, registroArmamento.CodigoItem)
                .Insert();
        }

        #endregion
    }
}
