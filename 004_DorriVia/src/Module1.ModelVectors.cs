/*
 * Fetches the next model number through a SQL Server stored procedure, and supplies
 * per-element-type helpers that destroy, move, grow, allocate and append to native vectors of
 * 4-byte slots. A vector is read as three 32-bit words: start of storage, end of used elements,
 * and end of storage. The growth and push-back helpers read those words directly. The range and
 * element destroyers walk the slots and free the object each slot points to. The move helpers hand
 * pointers over and zero the source, so destroying the source afterwards frees nothing twice.
 * Allocation and growth share a limit of 1073741823 elements, the largest count whose byte size
 * fits in 32 bits.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DorriVia;

internal partial class Module1
{
	internal unsafe static void GetNextModelNumber(CDataSourceInfo* dataSourceInfo, int* nextModelNumber)
	{
		msclr.av command = null;
		msclr.au connectionHandle = null;
		*nextModelNumber = -1;
		// nextModelNumber already holds -1 at this point, so a caller still sees -1 if connecting,
		// building the command or executing throws.
		SqlParameter parameter;
		ConnectionInfo connectionInfo = SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo);
		dlt(ref connectionHandle, connectionInfo);
		// This flag becomes true only when the try body reaches its end. The finally then skips
		// disposal and the Dispose call after it releases the handle instead. On an exception the
		// flag stays false and the finally releases it.
		bool connectionDisposed = false;
		try
		{
			string procedureName = "[dbo].[est_Model_GetNextNumber]";
			SqlConnection connection = connectionHandle.get();
			dlv(ref command, connectionInfo, connection, procedureName);
			// Same completion flag as for the connection, guarding the command's single disposal.
			bool commandDisposed = false;
			try
			{
				SqlParameterCollection parameters = command.op_MemberSelection().Parameters;
				string parameterName = "@NextNumber";
				// The parameter is seeded with -1 before being switched to Output. Once the
				// procedure has run, its output value replaces that seed.
				parameter = parameters.AddWithValue(parameterName, -1);
				parameter.Direction = ParameterDirection.Output;
				// Output parameter values are only filled in once ExecuteNonQuery returns, so the
				// value is read after this call and not before.
				command.op_MemberSelection().ExecuteNonQuery();
				*nextModelNumber = (int)parameter.Value;
				commandDisposed = true;
			}
			finally
			{
				if (!commandDisposed)
				{
					command.Dispose();
				}
			}
			// Normal path only: the inner finally skipped disposal because its flag was set, so
			// the command is released here.
			command.Dispose();
			connectionDisposed = true;
		}
		finally
		{
			if (!connectionDisposed)
			{
				connectionHandle.Dispose();
			}
		}
		// Normal path only, mirroring the command: the outer finally skipped the handle, so it is
		// released here.
		connectionHandle.Dispose();
	}

	/// <summary>
	/// Each Destroy*Vector method only forwards its vector to a helper, one per element type; for
	/// ints that helper is gqu.
	/// </summary>
	internal unsafe static void DestroyIntVector(std.ahb* vector)
	{
		gqu(vector);
	}

	/// <summary>
	/// Forwards to gqw, following the same pattern as DestroyIntVector.
	/// </summary>
	internal unsafe static void DestroyVariableValueVector(std.aha* vector)
	{
		gqw(vector);
	}

	internal unsafe static void DestroyVariablePassVector(std.agz* vector)
	{
		gqy(vector);
	}

	internal unsafe static void DestroyVariableVector(std.agy* vector)
	{
		gra(vector);
	}

	internal unsafe static void DestroyTakeoffPassVector(std.agx* vector)
	{
		grc(vector);
	}

	internal unsafe static void DestroyListItemVector(std.agw* vector)
	{
		gre(vector);
	}

	internal unsafe static void DestroyLineVector(std.agv* vector)
	{
		grg(vector);
	}

	internal unsafe static void DestroyFormulaVector(std.agu* vector)
	{
		gri(vector);
	}

	internal unsafe static void DestroyFieldValueVector(std.agt* vector)
	{
		grk(vector);
	}

	internal unsafe static void DestroyFieldVector(std.ags* vector)
	{
		grm(vector);
	}

	/// <summary>
	/// Forwards to gro, following the same pattern as DestroyIntVector.
	/// </summary>
	internal unsafe static void DestroyModelVector(std.agq* vector)
	{
		gro(vector);
	}

	/// <summary>
	/// The holder's first word is read as a CModelValues pointer. An empty slot (null) is left
	/// alone. Otherwise jxi runs on the model before delete releases it. The slot itself keeps its
	/// old pointer, so the caller must not delete through it again.
	/// </summary>
	internal unsafe static void DeleteModel(std.agr* holder)
	{
		CModelValues* model = *(CModelValues**)holder;
		if (model != null)
		{
			jxi(model);
			delete(model, 148u);
		}
	}

	/// <summary>
	/// Copies the three words (storage start, used end, storage end) from right into vector, then
	/// zeroes right's words. Right ends up empty, so destroying it later frees nothing. Vector's
	/// previous words are overwritten without being released, so vector must not own storage on
	/// entry. The allocator argument is not read.
	/// </summary>
	internal unsafe static void MoveIntVector(std.ahb* vector, std.ahb* right, std.al allocator)
	{
		int* target = (int*)vector;
		int* source = (int*)right;
		target[0] = source[0];
		target[1] = source[1];
		target[2] = source[2];
		source[0] = 0;
		source[1] = 0;
		source[2] = 0;
	}

	/// <summary>
	/// Same three-word handover as MoveIntVector; right is left zeroed.
	/// </summary>
	internal unsafe static void MoveVariableValueVector(std.aha* vector, std.aha* right, std.al allocator)
	{
		int* target = (int*)vector;
		int* source = (int*)right;
		target[0] = source[0];
		target[1] = source[1];
		target[2] = source[2];
		source[0] = 0;
		source[1] = 0;
		source[2] = 0;
	}

	/// <summary>
	/// Same three-word handover as MoveIntVector; right is left zeroed.
	/// </summary>
	internal unsafe static void MoveVariablePassVector(std.agz* vector, std.agz* right, std.al allocator)
	{
		int* target = (int*)vector;
		int* source = (int*)right;
		target[0] = source[0];
		target[1] = source[1];
		target[2] = source[2];
		source[0] = 0;
		source[1] = 0;
		source[2] = 0;
	}

	/// <summary>
	/// Same three-word handover as MoveIntVector; right is left zeroed.
	/// </summary>
	internal unsafe static void MoveVariableVector(std.agy* vector, std.agy* right, std.al allocator)
	{
		int* target = (int*)vector;
		int* source = (int*)right;
		target[0] = source[0];
		target[1] = source[1];
		target[2] = source[2];
		source[0] = 0;
		source[1] = 0;
		source[2] = 0;
	}

	/// <summary>
	/// Same three-word handover as MoveIntVector, for the vector type that DestroyTakeoffPassVector
	/// also takes.
	/// </summary>
	internal unsafe static void MovrenlaVioPassVector(std.agx* vector, std.agx* right, std.al allocator)
	{
		int* target = (int*)vector;
		int* source = (int*)right;
		target[0] = source[0];
		target[1] = source[1];
		target[2] = source[2];
		source[0] = 0;
		source[1] = 0;
		source[2] = 0;
	}

	/// <summary>
	/// Same three-word handover as MoveIntVector; right is left zeroed.
	/// </summary>
	internal unsafe static void MoveListItemVector(std.agw* vector, std.agw* right, std.al allocator)
	{
		int* target = (int*)vector;
		int* source = (int*)right;
		target[0] = source[0];
		target[1] = source[1];
		target[2] = source[2];
		source[0] = 0;
		source[1] = 0;
		source[2] = 0;
	}

	/// <summary>
	/// Same three-word handover as MoveIntVector; right is left zeroed.
	/// </summary>
	internal unsafe static void MoveLineVector(std.agv* vector, std.agv* right, std.al allocator)
	{
		int* target = (int*)vector;
		int* source = (int*)right;
		target[0] = source[0];
		target[1] = source[1];
		target[2] = source[2];
		source[0] = 0;
		source[1] = 0;
		source[2] = 0;
	}

	/// <summary>
	/// Same three-word handover as MoveIntVector; right is left zeroed.
	/// </summary>
	internal unsafe static void MoveFormulaVector(std.agu* vector, std.agu* right, std.al allocator)
	{
		int* target = (int*)vector;
		int* source = (int*)right;
		target[0] = source[0];
		target[1] = source[1];
		target[2] = source[2];
		source[0] = 0;
		source[1] = 0;
		source[2] = 0;
	}

	/// <summary>
	/// Same three-word handover as MoveIntVector; right is left zeroed.
	/// </summary>
	internal unsafe static void MoveFieldValueVector(std.agt* vector, std.agt* right, std.al allocator)
	{
		int* target = (int*)vector;
		int* source = (int*)right;
		target[0] = source[0];
		target[1] = source[1];
		target[2] = source[2];
		source[0] = 0;
		source[1] = 0;
		source[2] = 0;
	}

	/// <summary>
	/// Same three-word handover as MoveIntVector; right is left zeroed.
	/// </summary>
	internal unsafe static void MoveFieldVector(std.ags* vector, std.ags* right, std.al allocator)
	{
		int* target = (int*)vector;
		int* source = (int*)right;
		target[0] = source[0];
		target[1] = source[1];
		target[2] = source[2];
		source[0] = 0;
		source[1] = 0;
		source[2] = 0;
	}

	/// <summary>
	/// Same three-word handover as MoveIntVector; right is left zeroed.
	/// </summary>
	internal unsafe static void MoveModelVector(std.agq* vector, std.agq* right, std.al allocator)
	{
		int* target = (int*)vector;
		int* source = (int*)right;
		target[0] = source[0];
		target[1] = source[1];
		target[2] = source[2];
		source[0] = 0;
		source[1] = 0;
		source[2] = 0;
	}

	/// <summary>
	/// Stores newModel in the holder first and only then destroys the previous model, using the
	/// same jxi-then-delete steps as DeleteModel. A null newModel leaves the holder empty. A null
	/// previous pointer skips the destroy step.
	/// </summary>
	internal unsafe static void ResetModel(std.agr* holder, CModelValues* newModel)
	{
		CModelValues* oldModel = *(CModelValues**)holder;
		*(CModelValues**)holder = newModel;
		if (oldModel != null)
		{
			jxi(oldModel);
			delete(oldModel, 148u);
		}
	}

	/// <summary>
	/// Ints own nothing, so the body is empty and no element needs releasing.
	/// </summary>
	internal unsafe static void DestroyIntRange(std.ahb* vector, int* first, int* last)
	{
	}

	/// <summary>
	/// Visits each 4-byte slot from first up to, but not including, last, and deletes the object
	/// that slot points to. When first equals last, nothing runs. The slots are not cleared or
	/// freed, and the vector argument is not read.
	/// </summary>
	internal unsafe static void DestroyVariableValueRange(std.aha* vector, std.ahm* first, std.ahm* last)
	{
		std.ahm* current = first;
		while (current != last)
		{
			DeleteVariableValue(current);
			current = (std.ahm*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk as DestroyVariableValueRange, deleting each slot through DeleteVariablePass.
	/// </summary>
	internal unsafe static void DestroyVariablePassRange(std.agz* vector, std.ahn* first, std.ahn* last)
	{
		std.ahn* current = first;
		while (current != last)
		{
			DeleteVariablePass(current);
			current = (std.ahn*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk as DestroyVariableValueRange, deleting each slot through DeleteVariable.
	/// </summary>
	internal unsafe static void DestroyVariableRange(std.agy* vector, std.aho* first, std.aho* last)
	{
		std.aho* current = first;
		while (current != last)
		{
			DeleteVariable(current);
			current = (std.aho*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk as DestroyVariableValueRange, deleting each slot through DeletrenlaVioPass.
	/// </summary>
	internal unsafe static void DestroyTakeoffPassRange(std.agx* vector, std.ahp* first, std.ahp* last)
	{
		std.ahp* current = first;
		while (current != last)
		{
			DeletrenlaVioPass(current);
			current = (std.ahp*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk as DestroyVariableValueRange, deleting each slot through DeleteListItem.
	/// </summary>
	internal unsafe static void DestroyListItemRange(std.agw* vector, std.ahq* first, std.ahq* last)
	{
		std.ahq* current = first;
		while (current != last)
		{
			DeleteListItem(current);
			current = (std.ahq*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk as DestroyVariableValueRange, deleting each slot through DeleteLine.
	/// </summary>
	internal unsafe static void DestroyLineRange(std.agv* vector, std.ahr* first, std.ahr* last)
	{
		std.ahr* current = first;
		while (current != last)
		{
			DeleteLine(current);
			current = (std.ahr*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk as DestroyVariableValueRange, deleting each slot through DeleteFormula.
	/// </summary>
	internal unsafe static void DestroyFormulaRange(std.agu* vector, std.ahs* first, std.ahs* last)
	{
		std.ahs* current = first;
		while (current != last)
		{
			DeleteFormula(current);
			current = (std.ahs*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk as DestroyVariableValueRange, deleting each slot through DeleteFieldValue.
	/// </summary>
	internal unsafe static void DestroyFieldValueRange(std.agt* vector, std.aht* first, std.aht* last)
	{
		std.aht* current = first;
		while (current != last)
		{
			DeleteFieldValue(current);
			current = (std.aht*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk as DestroyVariableValueRange, deleting each slot through DeleteField.
	/// </summary>
	internal unsafe static void DestroyFieldRange(std.ags* vector, std.ahu* first, std.ahu* last)
	{
		std.ahu* current = first;
		while (current != last)
		{
			DeleteField(current);
			current = (std.ahu*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk as DestroyVariableValueRange, deleting each slot through DeleteModel.
	/// </summary>
	internal unsafe static void DestroyModelRange(std.agq* vector, std.agr* first, std.agr* last)
	{
		std.agr* current = first;
		while (current != last)
		{
			DeleteModel(current);
			current = (std.agr*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Compares the used-end word with the storage-end word. If they differ, room remains and gtb
	/// receives the vector and value. If they are equal, the storage is full and guw receives the
	/// used-end address as an int position along with the value. Either way, the pointer the helper
	/// returns is passed back.
	/// </summary>
	internal unsafe static int* PushBackInt(std.ahb* vector, int* value)
	{
		int* fields = (int*)vector;
		uint last = (uint)fields[1];
		bool hasCapacity = fields[2] != (int)last;
		if (hasCapacity)
		{
			return gtb(vector, value);
		}
		int position = (int)last;
		return guw(vector, position, value);
	}

	/// <summary>
	/// Same room check as PushBackInt, handing off to gtt, or to gvl with the used-end position
	/// when full.
	/// </summary>
	internal unsafe static std.agr* PushBackModel(std.agq* vector, std.agr* value)
	{
		int* fields = (int*)vector;
		uint last = (uint)fields[1];
		bool hasCapacity = fields[2] != (int)last;
		if (hasCapacity)
		{
			return gtt(vector, value);
		}
		int position = (int)last;
		return gvl(vector, position, value);
	}

	/// <summary>
	/// Same room check as PushBackInt, handing off to gtx, or to gvm when full.
	/// </summary>
	internal unsafe static std.ahu* PushBackField(std.ags* vector, std.ahu* value)
	{
		int* fields = (int*)vector;
		uint last = (uint)fields[1];
		bool hasCapacity = fields[2] != (int)last;
		if (hasCapacity)
		{
			return gtx(vector, value);
		}
		int position = (int)last;
		return gvm(vector, position, value);
	}

	/// <summary>
	/// Same room check as PushBackInt, handing off to gua, or to gvn when full.
	/// </summary>
	internal unsafe static std.aht* PushBackFieldValue(std.agt* vector, std.aht* value)
	{
		int* fields = (int*)vector;
		uint last = (uint)fields[1];
		bool hasCapacity = fields[2] != (int)last;
		if (hasCapacity)
		{
			return gua(vector, value);
		}
		int position = (int)last;
		return gvn(vector, position, value);
	}

	/// <summary>
	/// Same room check as PushBackInt, handing off to gud, or to gvo when full.
	/// </summary>
	internal unsafe static std.ahs* PushBackFormula(std.agu* vector, std.ahs* value)
	{
		int* fields = (int*)vector;
		uint last = (uint)fields[1];
		bool hasCapacity = fields[2] != (int)last;
		if (hasCapacity)
		{
			return gud(vector, value);
		}
		int position = (int)last;
		return gvo(vector, position, value);
	}

	/// <summary>
	/// Same room check as PushBackInt, handing off to gug, or to gvp when full.
	/// </summary>
	internal unsafe static std.ahr* PushBackLine(std.agv* vector, std.ahr* value)
	{
		int* fields = (int*)vector;
		uint last = (uint)fields[1];
		bool hasCapacity = fields[2] != (int)last;
		if (hasCapacity)
		{
			return gug(vector, value);
		}
		int position = (int)last;
		return gvp(vector, position, value);
	}

	/// <summary>
	/// Same room check as PushBackInt, handing off to guj, or to gvq when full.
	/// </summary>
	internal unsafe static std.ahq* PushBackListItem(std.agw* vector, std.ahq* value)
	{
		int* fields = (int*)vector;
		uint last = (uint)fields[1];
		bool hasCapacity = fields[2] != (int)last;
		if (hasCapacity)
		{
			return guj(vector, value);
		}
		int position = (int)last;
		return gvq(vector, position, value);
	}

	/// <summary>
	/// Same room check as PushBackInt, handing off to gum, or to gvr when full.
	/// </summary>
	internal unsafe static std.ahp* PushBackTakeoffPass(std.agx* vector, std.ahp* value)
	{
		int* fields = (int*)vector;
		uint last = (uint)fields[1];
		bool hasCapacity = fields[2] != (int)last;
		if (hasCapacity)
		{
			return gum(vector, value);
		}
		int position = (int)last;
		return gvr(vector, position, value);
	}

	/// <summary>
	/// Same room check as PushBackInt, handing off to gup, or to gvs when full.
	/// </summary>
	internal unsafe static std.aho* PushBackVariable(std.agy* vector, std.aho* value)
	{
		int* fields = (int*)vector;
		uint last = (uint)fields[1];
		bool hasCapacity = fields[2] != (int)last;
		if (hasCapacity)
		{
			return gup(vector, value);
		}
		int position = (int)last;
		return gvs(vector, position, value);
	}

	/// <summary>
	/// Same room check as PushBackInt, handing off to gus, or to gvt when full.
	/// </summary>
	internal unsafe static std.ahn* PushBackVariablePass(std.agz* vector, std.ahn* value)
	{
		int* fields = (int*)vector;
		uint last = (uint)fields[1];
		bool hasCapacity = fields[2] != (int)last;
		if (hasCapacity)
		{
			return gus(vector, value);
		}
		int position = (int)last;
		return gvt(vector, position, value);
	}

	/// <summary>
	/// Same room check as PushBackInt, handing off to guv, or to gvu when full.
	/// </summary>
	internal unsafe static std.ahm* PushBackVariableValue(std.aha* vector, std.ahm* value)
	{
		int* fields = (int*)vector;
		uint last = (uint)fields[1];
		bool hasCapacity = fields[2] != (int)last;
		if (hasCapacity)
		{
			return guv(vector, value);
		}
		int position = (int)last;
		return gvu(vector, position, value);
	}

	/// <summary>
	/// Capacity is the storage span in bytes divided by 4. The proposal is capacity plus half of
	/// it, raised to newSize if that is larger. Example: capacity 10 gives half 5 and grown 15, so
	/// newSize 11 returns 15 while newSize 20 returns 20. An empty vector gives grown 0, so newSize
	/// is returned.
	/// </summary>
	internal unsafe static uint CalculateIntGrowth(std.ahb* vector, uint newSize)
	{
		int* fields = (int*)vector;
		uint capacity = (uint)((fields[2] - fields[0]) >> 2);
		uint half = capacity >> 1;
		// If adding half would push past 1073741823 elements, growth is abandoned and exactly
		// newSize is returned, so the later byte count cannot wrap.
		if (capacity > 1073741823u - half)
		{
			return newSize;
		}
		uint grown = half + capacity;
		return grown >= newSize ? grown : newSize;
	}

	internal unsafe static int* AllocateInts(std.ot* allocator, uint count)
	{
		uint byteCount = count << 2;
		// Counts above 1073741823 would lose high bits when shifted, so the size saturates to
		// uint.MaxValue instead of wrapping to a small request.
		if (count > 1073741823u)
		{
			byteCount = uint.MaxValue;
		}
		void* block;
		// Requests of 4096 bytes and up take the dlm path; smaller non-zero requests use @new.
		if (byteCount >= 4096u)
		{
			block = dlm(byteCount);
		}
		else if (byteCount != 0u)
		{
			block = @new(byteCount);
		}
		else
		{
			block = null;
		}
		return (int*)block;
	}

	/// <summary>
	/// Reads the pointer stored in the slot. If it is non-null, jxl runs on it and delete then
	/// releases it. A null slot is skipped, and the slot is not cleared afterwards.
	/// </summary>
	internal unsafe static void DeleteVariableValue(std.ahm* holder)
	{
		CModelVariableValueValues* values = *(CModelVariableValueValues**)holder;
		if (values != null)
		{
			jxl(values);
			delete(values, 72u);
		}
	}

	/// <summary>
	/// Same null check and release as DeleteVariableValue, through jxj.
	/// </summary>
	internal unsafe static void DeleteVariablePass(std.ahn* holder)
	{
		CModelVariablePassValues* values = *(CModelVariablePassValues**)holder;
		if (values != null)
		{
			jxj(values);
			delete(values, 56u);
		}
	}

	/// <summary>
	/// Same null check and release as DeleteVariableValue, through jxk.
	/// </summary>
	internal unsafe static void DeleteVariable(std.aho* holder)
	{
		CModelVariableValues* values = *(CModelVariableValues**)holder;
		if (values != null)
		{
			jxk(values);
			delete(values, 60u);
		}
	}

	/// <summary>
	/// Same null check and release as DeleteVariableValue, through jxh.
	/// </summary>
	internal unsafe static void DeletrenlaVioPass(std.ahp* holder)
	{
		CModelTakeoffPassValues* values = *(CModelTakeoffPassValues**)holder;
		if (values != null)
		{
			jxh(values);
			delete(values, 80u);
		}
	}

	/// <summary>
	/// Same null check and release as DeleteVariableValue, through jxg.
	/// </summary>
	internal unsafe static void DeleteListItem(std.ahq* holder)
	{
		CModelListItemValues* values = *(CModelListItemValues**)holder;
		if (values != null)
		{
			jxg(values);
			delete(values, 56u);
		}
	}

	/// <summary>
	/// Same null check and release as DeleteVariableValue, through jxf.
	/// </summary>
	internal unsafe static void DeleteLine(std.ahr* holder)
	{
		CModelLineValues* values = *(CModelLineValues**)holder;
		if (values != null)
		{
			jxf(values);
			delete(values, 184u);
		}
	}

	/// <summary>
	/// Same null check and release as DeleteVariableValue, through jxe.
	/// </summary>
	internal unsafe static void DeleteFormula(std.ahs* holder)
	{
		CModelFormulaValues* values = *(CModelFormulaValues**)holder;
		if (values != null)
		{
			jxe(values);
			delete(values, 56u);
		}
	}

	/// <summary>
	/// Same null check and release as DeleteVariableValue, through jxd.
	/// </summary>
	internal unsafe static void DeleteFieldValue(std.aht* holder)
	{
		CModelFieldValueValues* values = *(CModelFieldValueValues**)holder;
		if (values != null)
		{
			jxd(values);
			delete(values, 60u);
		}
	}

	/// <summary>
	/// Same null check and release as DeleteVariableValue, through jxc.
	/// </summary>
	internal unsafe static void DeleteField(std.ahu* holder)
	{
		CModelFieldValues* values = *(CModelFieldValues**)holder;
		if (values != null)
		{
			jxc(values);
			delete(values, 56u);
		}
	}

	/// <summary>
	/// Takes the pointer out of right, zeroes right's slot, and stores the pointer in holder. A
	/// later DeleteModel on right therefore sees null and frees nothing. Any model already in
	/// holder is overwritten without being destroyed.
	/// </summary>
	internal unsafe static std.agr* MoveModel(std.agr* holder, std.agr* right)
	{
		CModelValues* model = *(CModelValues**)right;
		*(int*)right = 0;
		*(CModelValues**)holder = model;
		return holder;
	}

	/// <summary>
	/// Same growth rule as CalculateIntGrowth, including the 1073741823 element guard.
	/// </summary>
	internal unsafe static uint CalculateVariableValueGrowth(std.aha* vector, uint newSize)
	{
		int* fields = (int*)vector;
		uint capacity = (uint)((fields[2] - fields[0]) >> 2);
		uint half = capacity >> 1;
		if (capacity > 1073741823u - half)
		{
			return newSize;
		}
		uint grown = half + capacity;
		return grown >= newSize ? grown : newSize;
	}

	internal unsafe static std.ahm* AllocateVariableValues(std.ahc* allocator, uint count)
	{
		uint byteCount = count << 2;
		if (count > 1073741823u)
		{
			byteCount = uint.MaxValue;
		}
		void* block;
		if (byteCount >= 4096u)
		{
			block = dlm(byteCount);
		}
		else if (byteCount != 0u)
		{
			block = @new(byteCount);
		}
		else
		{
			block = null;
		}
		return (std.ahm*)block;
	}

	/// <summary>
	/// Same growth rule as CalculateIntGrowth.
	/// </summary>
	internal unsafe static uint CalculateVariablePassGrowth(std.agz* vector, uint newSize)
	{
		int* fields = (int*)vector;
		uint capacity = (uint)((fields[2] - fields[0]) >> 2);
		uint half = capacity >> 1;
		if (capacity > 1073741823u - half)
		{
			return newSize;
		}
		uint grown = half + capacity;
		return grown >= newSize ? grown : newSize;
	}

	/// <summary>
	/// Same sizing and allocation path as AllocateInts.
	/// </summary>
	internal unsafe static std.ahn* AllocateVariablePasses(std.ahd* allocator, uint count)
	{
		uint byteCount = count << 2;
		if (count > 1073741823u)
		{
			byteCount = uint.MaxValue;
		}
		void* block;
		if (byteCount >= 4096u)
		{
			block = dlm(byteCount);
		}
		else if (byteCount != 0u)
		{
			block = @new(byteCount);
		}
		else
		{
			block = null;
		}
		return (std.ahn*)block;
	}

	/// <summary>
	/// Same growth rule as CalculateIntGrowth.
	/// </summary>
	internal unsafe static uint CalculateVariableGrowth(std.agy* vector, uint newSize)
	{
		int* fields = (int*)vector;
		uint capacity = (uint)((fields[2] - fields[0]) >> 2);
		uint half = capacity >> 1;
		if (capacity > 1073741823u - half)
		{
			return newSize;
		}
		uint grown = half + capacity;
		return grown >= newSize ? grown : newSize;
	}

	/// <summary>
	/// Same sizing and allocation path as AllocateInts.
	/// </summary>
	internal unsafe static std.aho* AllocateVariables(std.ahe* allocator, uint count)
	{
		uint byteCount = count << 2;
		if (count > 1073741823u)
		{
			byteCount = uint.MaxValue;
		}
		void* block;
		if (byteCount >= 4096u)
		{
			block = dlm(byteCount);
		}
		else if (byteCount != 0u)
		{
			block = @new(byteCount);
		}
		else
		{
			block = null;
		}
		return (std.aho*)block;
	}

	/// <summary>
	/// Same growth rule as CalculateIntGrowth.
	/// </summary>
	internal unsafe static uint CalculatrenlaVioPassGrowth(std.agx* vector, uint newSize)
	{
		int* fields = (int*)vector;
		uint capacity = (uint)((fields[2] - fields[0]) >> 2);
		uint half = capacity >> 1;
		if (capacity > 1073741823u - half)
		{
			return newSize;
		}
		uint grown = half + capacity;
		return grown >= newSize ? grown : newSize;
	}

	/// <summary>
	/// Same sizing and allocation path as AllocateInts.
	/// </summary>
	internal unsafe static std.ahp* AllocatrenlaVioPasses(std.ahf* allocator, uint count)
	{
		uint byteCount = count << 2;
		if (count > 1073741823u)
		{
			byteCount = uint.MaxValue;
		}
		void* block;
		if (byteCount >= 4096u)
		{
			block = dlm(byteCount);
		}
		else if (byteCount != 0u)
		{
			block = @new(byteCount);
		}
		else
		{
			block = null;
		}
		return (std.ahp*)block;
	}

	/// <summary>
	/// Same growth rule as CalculateIntGrowth.
	/// </summary>
	internal unsafe static uint CalculateListItemGrowth(std.agw* vector, uint newSize)
	{
		int* fields = (int*)vector;
		uint capacity = (uint)((fields[2] - fields[0]) >> 2);
		uint half = capacity >> 1;
		if (capacity > 1073741823u - half)
		{
			return newSize;
		}
		uint grown = half + capacity;
		return grown >= newSize ? grown : newSize;
	}

	/// <summary>
	/// Same sizing and allocation path as AllocateInts.
	/// </summary>
	internal unsafe static std.ahq* AllocateListItems(std.ahg* allocator, uint count)
	{
		uint byteCount = count << 2;
		if (count > 1073741823u)
		{
			byteCount = uint.MaxValue;
		}
		void* block;
		if (byteCount >= 4096u)
		{
			block = dlm(byteCount);
		}
		else if (byteCount != 0u)
		{
			block = @new(byteCount);
		}
		else
		{
			block = null;
		}
		return (std.ahq*)block;
	}

	/// <summary>
	/// Same growth rule as CalculateIntGrowth.
	/// </summary>
	internal unsafe static uint CalculateLineGrowth(std.agv* vector, uint newSize)
	{
		int* fields = (int*)vector;
		uint capacity = (uint)((fields[2] - fields[0]) >> 2);
		uint half = capacity >> 1;
		if (capacity > 1073741823u - half)
		{
			return newSize;
		}
		uint grown = half + capacity;
		return grown >= newSize ? grown : newSize;
	}

	/// <summary>
	/// Same sizing and allocation path as AllocateInts.
	/// </summary>
	internal unsafe static std.ahr* AllocateLines(std.ahh* allocator, uint count)
	{
		uint byteCount = count << 2;
		if (count > 1073741823u)
		{
			byteCount = uint.MaxValue;
		}
		void* block;
		if (byteCount >= 4096u)
		{
			block = dlm(byteCount);
		}
		else if (byteCount != 0u)
		{
			block = @new(byteCount);
		}
		else
		{
			block = null;
		}
		return (std.ahr*)block;
	}

	/// <summary>
	/// Same growth rule as CalculateIntGrowth.
	/// </summary>
	internal unsafe static uint CalculateFormulaGrowth(std.agu* vector, uint newSize)
	{
		int* fields = (int*)vector;
		uint capacity = (uint)((fields[2] - fields[0]) >> 2);
		uint half = capacity >> 1;
		if (capacity > 1073741823u - half)
		{
			return newSize;
		}
		uint grown = half + capacity;
		return grown >= newSize ? grown : newSize;
	}

	/// <summary>
	/// Same sizing and allocation path as AllocateInts.
	/// </summary>
	internal unsafe static std.ahs* AllocateFormulas(std.ahi* allocator, uint count)
	{
		uint byteCount = count << 2;
		if (count > 1073741823u)
		{
			byteCount = uint.MaxValue;
		}
		void* block;
		if (byteCount >= 4096u)
		{
			block = dlm(byteCount);
		}
		else if (byteCount != 0u)
		{
			block = @new(byteCount);
		}
		else
		{
			block = null;
		}
		return (std.ahs*)block;
	}

	/// <summary>
	/// Same growth rule as CalculateIntGrowth.
	/// </summary>
	internal unsafe static uint CalculateFieldValueGrowth(std.agt* vector, uint newSize)
	{
		int* fields = (int*)vector;
		uint capacity = (uint)((fields[2] - fields[0]) >> 2);
		uint half = capacity >> 1;
		if (capacity > 1073741823u - half)
		{
			return newSize;
		}
		uint grown = half + capacity;
		return grown >= newSize ? grown : newSize;
	}

	/// <summary>
	/// Same sizing and allocation path as AllocateInts.
	/// </summary>
	internal unsafe static std.aht* AllocateFieldValues(std.ahj* allocator, uint count)
	{
		uint byteCount = count << 2;
		if (count > 1073741823u)
		{
			byteCount = uint.MaxValue;
		}
		void* block;
		if (byteCount >= 4096u)
		{
			block = dlm(byteCount);
		}
		else if (byteCount != 0u)
		{
			block = @new(byteCount);
		}
		else
		{
			block = null;
		}
		return (std.aht*)block;
	}

	/// <summary>
	/// Same growth rule as CalculateIntGrowth.
	/// </summary>
	internal unsafe static uint CalculateFieldGrowth(std.ags* vector, uint newSize)
	{
		int* fields = (int*)vector;
		uint capacity = (uint)((fields[2] - fields[0]) >> 2);
		uint half = capacity >> 1;
		if (capacity > 1073741823u - half)
		{
			return newSize;
		}
		uint grown = half + capacity;
		return grown >= newSize ? grown : newSize;
	}

	/// <summary>
	/// Same sizing and allocation path as AllocateInts.
	/// </summary>
	internal unsafe static std.ahu* AllocateFields(std.ahk* allocator, uint count)
	{
		uint byteCount = count << 2;
		if (count > 1073741823u)
		{
			byteCount = uint.MaxValue;
		}
		void* block;
		if (byteCount >= 4096u)
		{
			block = dlm(byteCount);
		}
		else if (byteCount != 0u)
		{
			block = @new(byteCount);
		}
		else
		{
			block = null;
		}
		return (std.ahu*)block;
	}

	/// <summary>
	/// Same growth rule as CalculateIntGrowth.
	/// </summary>
	internal unsafe static uint CalculateModelGrowth(std.agq* vector, uint newSize)
	{
		int* fields = (int*)vector;
		uint capacity = (uint)((fields[2] - fields[0]) >> 2);
		uint half = capacity >> 1;
		if (capacity > 1073741823u - half)
		{
			return newSize;
		}
		uint grown = half + capacity;
		return grown >= newSize ? grown : newSize;
	}

	/// <summary>
	/// Same sizing and allocation path as AllocateInts.
	/// </summary>
	internal unsafe static std.agr* AllocateModels(std.ahl* allocator, uint count)
	{
		uint byteCount = count << 2;
		if (count > 1073741823u)
		{
			byteCount = uint.MaxValue;
		}
		void* block;
		if (byteCount >= 4096u)
		{
			block = dlm(byteCount);
		}
		else if (byteCount != 0u)
		{
			block = @new(byteCount);
		}
		else
		{
			block = null;
		}
		return (std.agr*)block;
	}

	/// <summary>
	/// Reads the first two words of storage as the start and end addresses of its used slots. It
	/// then deletes the model in every slot between them, stepping 4 bytes at a time. Empty
	/// storage, where start equals end, deletes nothing.
	/// </summary>
	internal unsafe static void DestroyModelElements(std.ahv* storage)
	{
		int* fields = (int*)storage;
		std.agr* last = (std.agr*)fields[1];
		std.agr* current = (std.agr*)fields[0];
		while (current != last)
		{
			DeleteModel(current);
			current = (std.agr*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk over storage's start and end words as DestroyModelElements, through DeleteField.
	/// </summary>
	internal unsafe static void DestroyFieldElements(std.ahw* storage)
	{
		int* fields = (int*)storage;
		std.ahu* last = (std.ahu*)fields[1];
		std.ahu* current = (std.ahu*)fields[0];
		while (current != last)
		{
			DeleteField(current);
			current = (std.ahu*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk as DestroyModelElements, through DeleteFieldValue.
	/// </summary>
	internal unsafe static void DestroyFieldValueElements(std.ahx* storage)
	{
		int* fields = (int*)storage;
		std.aht* last = (std.aht*)fields[1];
		std.aht* current = (std.aht*)fields[0];
		while (current != last)
		{
			DeleteFieldValue(current);
			current = (std.aht*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk as DestroyModelElements, through DeleteFormula.
	/// </summary>
	internal unsafe static void DestroyFormulaElements(std.ahy* storage)
	{
		int* fields = (int*)storage;
		std.ahs* last = (std.ahs*)fields[1];
		std.ahs* current = (std.ahs*)fields[0];
		while (current != last)
		{
			DeleteFormula(current);
			current = (std.ahs*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk as DestroyModelElements, through DeleteLine.
	/// </summary>
	internal unsafe static void DestroyLineElements(std.ahz* storage)
	{
		int* fields = (int*)storage;
		std.ahr* last = (std.ahr*)fields[1];
		std.ahr* current = (std.ahr*)fields[0];
		while (current != last)
		{
			DeleteLine(current);
			current = (std.ahr*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk as DestroyModelElements, through DeleteListItem.
	/// </summary>
	internal unsafe static void DestroyListItemElements(std.aia* storage)
	{
		int* fields = (int*)storage;
		std.ahq* last = (std.ahq*)fields[1];
		std.ahq* current = (std.ahq*)fields[0];
		while (current != last)
		{
			DeleteListItem(current);
			current = (std.ahq*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk as DestroyModelElements, through DeletrenlaVioPass.
	/// </summary>
	internal unsafe static void DestroyTakeoffPassElements(std.aib* storage)
	{
		int* fields = (int*)storage;
		std.ahp* last = (std.ahp*)fields[1];
		std.ahp* current = (std.ahp*)fields[0];
		while (current != last)
		{
			DeletrenlaVioPass(current);
			current = (std.ahp*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk as DestroyModelElements, through DeleteVariable.
	/// </summary>
	internal unsafe static void DestroyVariableElements(std.aic* storage)
	{
		int* fields = (int*)storage;
		std.aho* last = (std.aho*)fields[1];
		std.aho* current = (std.aho*)fields[0];
		while (current != last)
		{
			DeleteVariable(current);
			current = (std.aho*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk as DestroyModelElements, through DeleteVariablePass.
	/// </summary>
	internal unsafe static void DestroyVariablePassElements(std.aid* storage)
	{
		int* fields = (int*)storage;
		std.ahn* last = (std.ahn*)fields[1];
		std.ahn* current = (std.ahn*)fields[0];
		while (current != last)
		{
			DeleteVariablePass(current);
			current = (std.ahn*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Same walk as DestroyModelElements, through DeleteVariableValue.
	/// </summary>
	internal unsafe static void DestroyVariableValueElements(std.aie* storage)
	{
		int* fields = (int*)storage;
		std.ahm* last = (std.ahm*)fields[1];
		std.ahm* current = (std.ahm*)fields[0];
		while (current != last)
		{
			DeleteVariableValue(current);
			current = (std.ahm*)((byte*)current + 4);
		}
	}

	/// <summary>
	/// Returns manager unchanged; nothing is read from other.
	/// </summary>
	internal unsafe static CAuthorizationManager* CopyAuthorizationManager(CAuthorizationManager* manager, CAuthorizationManager* other)
	{
		return manager;
	}

	/// <summary>
	/// Returns manager unchanged; other is not read.
	/// </summary>
	internal unsafe static CAuthorizationManager* AssignAuthorizationManager(CAuthorizationManager* manager, CAuthorizationManager* other)
	{
		return manager;
	}

	/// <summary>
	/// Reads the 16-byte structure in place: a uint at offset 0, ushorts at offsets 4 and 6, then
	/// single bytes 8 through 15. These are passed to the matching Guid constructor, so the
	/// resulting Guid has the same field values as the source structure.
	/// </summary>
	internal unsafe static Guid ToGuid(_GUID* value)
	{
		byte* bytes = (byte*)value;
		Guid result = new Guid(*(uint*)bytes, *(ushort*)(bytes + 4), *(ushort*)(bytes + 6), bytes[8], bytes[9], bytes[10], bytes[11], bytes[12], bytes[13], bytes[14], bytes[15]);
		return result;
	}
}
